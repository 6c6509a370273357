// Stand-in for the Unity engine's AsyncOperation: an engine job that is done from the frame after it started.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly int _startFrame = Time.frameCount;

        public bool isDone
        {
            get { return Time.frameCount > _startFrame; }
        }
    }
}
