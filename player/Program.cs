// The start: loads the main scene and runs the player loop in real time until Application.Quit; the log is echoed to the console.
using UnityEngine.StandIn;

public static class Program
{
    public static void Main()
    {
        MainScene.Build();
        Engine.RunRealTime();
    }
}
