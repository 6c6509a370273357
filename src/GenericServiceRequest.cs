/*
 * Holds a value given through Inject and, on Execute, hands it to the answer's succeed callback
 * when one is set; the value stays null if Inject was never called.
 */
using Svelto.ServiceLayer;
using UnityEngine;
using Utility;

internal sealed class GenericServiceRequest : IServiceRequest<GenericServiceValue>, IGenericServiceRequest, IServiceRequest
{
    // --- Fields
    private GenericServiceValue value;
    private IServiceAnswer<GenericServiceValue> answer;

    // --- Methods
    public GenericServiceRequest()
    {
        value = null;
    }

    public void Inject(GenericServiceValue value) => this.value = value;

    public IServiceRequest SetAnswer(IServiceAnswer<GenericServiceValue> answer)
    {
        this.answer = answer;
        return this;
    }

    public void Execute()
    {
        if (answer?.succeed != null)
        {
            answer.succeed(value);
        }
    }
}
