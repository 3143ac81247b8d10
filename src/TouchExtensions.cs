/*
 * Adds Touch extension methods that report whether a touch has ended or been canceled.
 */
using UnityEngine; 

public static class TouchExtensions
{
    public static bool IsFinishedOr(this Touch touch)
    {
        return touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended;
    }
        public static bool IsFinishedAnd(this Touch touch)
    {
        // The same test as IsFinishedOr.
        return touch.IsFinishedOr();
    }
}
