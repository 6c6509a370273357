internal sealed class WritePayloadRequest : Svelto.ServiceLayer.IServiceRequest<byte[]>, IPayloadRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest {
    private byte[] payload;

    private Svelto.ServiceLayer.IServiceAnswer answer;

    public WritePayloadRequest() {
    }
    public void Inject(byte[] payload) {
        this.payload = payload;

    }
    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer answer) {
        this.answer = answer;
        return this;
    }
    public void Execute() {
        SessionStorage.payload = this.payload;
        // A null succeed callback is tolerated. A null answer throws.
        if (this.answer.succeed != null) {
            this.answer.succeed();
        }
    }
}
