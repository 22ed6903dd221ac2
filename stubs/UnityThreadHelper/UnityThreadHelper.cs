// Stand-in for the Unity Thread Helper asset (UnityThreadHelper, UnityThreading.Dispatcher):
// an action dispatched from any thread runs on the main thread during the next frame.
using System;

public static class UnityThreadHelper
{
    public static UnityThreading.Dispatcher Dispatcher { get; } = new UnityThreading.Dispatcher();
}

namespace UnityThreading
{
    public sealed class Dispatcher
    {
        public void Dispatch(Action action) => UnityEngine.UnityHost.Post(action);
    }
}
