using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The 팥죽 game, played through the example's redbean scene.</summary>
public class RedBeanTests
{
    internal static string Play(Player player, params string[] commands)
    {
        string screen = player.Screen;
        foreach (string command in commands) screen = player.Run(command);
        return screen;
    }

    [Fact]
    public void PlayedThroughToItsResult()
    {
        string screen = Play(new Player("redbean"),
            "click Intro/StartButton",
            "click GamePlay/Step_1/Ingredients/팥", "click GamePlay/Step_1/Ingredients/찹쌀", "click GamePlay/Step_1/Ingredients/설탕",
            "click GamePlay/Step_1/NextButton",
            "wait 5", "click GamePlay/Step_2/StopButton",
            "click GamePlay/Step_3/Saealsim/쑥새알심", "click GamePlay/Step_3/NextButton");

        Assert.Contains("GameOver/Final/Text_FinalScore: \"90\"", screen);
        Assert.Contains("GameOver/Final/Message/Text_FinalMessage: \"맛이 조금 특이하지만,\\n맛있어요!\"", screen);
        Assert.Contains("GameOver/FinalImage: image=redbean_soup_쑥새알심", screen);
    }

    [Fact]
    public void SettingsAreReadFromTheShippedFile()
    {
        new Player("redbean");

        Assert.Equal(10, RedBean.RedBeanGameManager.instance.cooking_duration);
        Assert.Equal(3, RedBean.RedBeanGameManager.instance.cook_shake_count);
    }
}
