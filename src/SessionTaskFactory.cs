/*
 * Each Create call builds one entity from a descriptor wrapping the injected session service. It
 * registers the entity with the game's entity factory and returns the descriptor. SessionService
 * must be injected before Create.
 */
using Svelto.IoC;
using UnityEngine;

sealed class SessionTaskFactory : TemporarySharedSerialForRestartNodesBuilder
{
    ServiceContext sessionService;

    [Inject]
    internal ServiceContext SessionService
    {
        private get { return sessionService; }
        set { sessionService = value; }
    }

    public EntityDescriptorInfo Create()
    {
        SharedCellEntityDescriptor descriptor = new SharedCellEntityDescriptor(SessionService);
        GameContext.GetInstance().GetEntityFactory().BuildEntity(descriptor);
        return descriptor;
    }
}
