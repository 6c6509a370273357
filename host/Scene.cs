// What a scene of the game holds: the root objects the host builds, and what it prints as the frames run.
using System;

namespace Host
{
    public sealed class Scene
    {
        public const int ReportEvery = 50;

        // Creates the scene's objects and sets their inspector fields; they wake up when it returns.
        public Action Build;

        // Runs once the scene's objects are awake, before the first frame.
        public Action Started;

        // Prints the scene's state once a second (every 50 frames).
        public Action Report;

        // Runs a script command of the scene's own (its words, the last holding the rest of the line); answers whether it is one.
        public Func<string[], bool> Command;
    }
}
