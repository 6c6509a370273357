/*
 * A service request that ignores its injected float and, on Execute, passes true to the answer's
 * succeed callback when both the answer and the callback are set.
 */
using Svelto.ServiceLayer;

internal sealed class BoolAnswerRequest : IAnswerOnComplete<bool>, IServiceRequest<float>, IBoolAnswerRequest, IServiceRequest {
   private IServiceAnswer<bool> answer;

   public BoolAnswerRequest() {
   }

   public void Inject(float value) {
   }

   public IServiceRequest SetAnswer(IServiceAnswer<bool> answer) {
      this.answer = answer;
      return this;
   }

   public void Execute() {
      if (this.answer != null && this.answer.succeed != null) {
         this.answer.succeed(true);
      }
   }
}
