// Small replacement for Svelto's ServiceLayer.ServiceBehaviour: what a failed request reports - error texts and the actions its error dialog offers.
using System;

namespace Svelto.ServiceLayer
{
    public class ServiceBehaviour
    {
        public string errorTitle;
        public string errorBody;
        public string mainText;
        public string alternativeText;
        public Action MainBehaviour;
        public Action Alternative;

        public ServiceBehaviour(string errorTitle, string errorBody)
        {
            this.errorTitle = errorTitle;
            this.errorBody = errorBody;
        }
    }
}
