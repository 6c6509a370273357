using Svelto.ServiceLayer;
using UnityEngine;
using Utility;

/// <summary>
/// Answers with whatever value was injected. The value is null unless Inject was called before
/// Execute.
/// </summary>
internal sealed class GenericServiceRequest : IServiceRequest<px>, bla, IServiceRequest
{
    // --- Fields
    private px value;
    private IServiceAnswer<px> answer;

    // --- Methods
    public GenericServiceRequest()
    {
        value = null;
    }

    public void Inject(px value) => this.value = value;

    public IServiceRequest SetAnswer(IServiceAnswer<px> answer)
    {
        this.answer = answer;
        return this;
    }

    public void Execute()
    {
        // With no answer or no success callback, Execute does nothing.
        if (answer?.succeed != null)
        {
            answer.succeed(value);
        }
    }
}
