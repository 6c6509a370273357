using Svelto.ServiceLayer;

/// <summary>
/// The injected float is ignored. Execute always reports success with true when a callback is set.
/// </summary>
internal sealed class BoolAnswerRequest : IAnswerOnComplete<bool>, IServiceRequest<float>, IBoolAnswerRequest, IServiceRequest {
   private IServiceAnswer<bool> answer;

   public BoolAnswerRequest() {
   }

   public void Inject(float a) {
   }

   public IServiceRequest SetAnswer(IServiceAnswer<bool> a) {
      this.answer = a;
      return this;
   }

   public void Execute() {
      if (this.answer != null && this.answer.succeed != null) {
         this.answer.succeed(true);
      }
   }
}
