/*
 * Runs GameSetup.setup, loads the intro scene, then drives the engine from the console's input and
 * output.
 */
namespace Example
{
    using System;
    using UnityEngine.StandIn;

    public static class Program
    {
        public static void Main()
        {
            GameSetup.setup();
            Engine.LoadScene(GameSetup.INTRO_SCENE);
            Engine.RunConsole(Console.In, Console.Out);
        }
    }
}
