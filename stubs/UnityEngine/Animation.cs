// Stand-in for the Unity engine's Animation: plays named clips for their length (Resources' clips have none, so a clip ends on the frame after it starts); nothing is animated.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public string playing;
        public int plays;
        int _frame;

        public bool isPlaying
        {
            get { return playing != null && Time.frameCount <= _frame; }
        }

        public bool Play(string clip)
        {
            playing = clip;
            plays++;
            _frame = Time.frameCount;
            return true;
        }

        public void Rewind()
        {
            _frame = Time.frameCount;
        }
    }
}
