using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class SmokeTests : GameTest
    {
        [Fact]
        public void firstLaunchStartsTheTutorialRace()
        {
            Engine.LoadScene(Example.GameSetup.INTRO_SCENE);
            frames(260);
            Assert.Contains("PauseButton", screen());
        }
    }
}
