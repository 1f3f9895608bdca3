/*
 * Plays the 팥죽 game of the redbean scene through Player commands and checks the printed screen: a
 * full round, the manager's cooking settings, the manual and restart, step alerts, score bands and
 * ingredient picks. Pick builds click commands, Play runs them and is imported by the other test
 * classes, and Result plays to the end with the step-2 slider written directly.
 */
using System.Linq;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The 팥죽 game, played through the example's redbean scene.</summary>
public class RedBeanTests
{
    /// <summary>
    /// With no commands this returns player.Screen; otherwise it runs each command in order and
    /// returns the screen after the last.
    /// </summary>
    internal static string Play(Player player, params string[] commands)
    {
        string screen = player.Screen;
        foreach (string command in commands) screen = player.Run(command);
        return screen;
    }

    /// <summary>
    /// E.g. 팥 becomes click GamePlay/Step_1/Ingredients/팥.
    /// </summary>
    static string[] Pick(params string[] ingredients) => ingredients.Select(name => "click GamePlay/Step_1/Ingredients/" + name).ToArray();

    // Plays to the boiling step with these picks, stops the slider at doneness, takes 흰새알심.
    static string Result(float doneness, params string[] ingredients)
    {
        Player player = new Player("redbean");
        // The slider is written only after Step_1's Next, once step 2 is on, so Stop reads the
        // chosen doneness.
        Play(player, Pick(ingredients).Prepend("click Intro/StartButton").Append("click GamePlay/Step_1/NextButton").ToArray());
        // Passing true lets GetComponentInChildren search inactive children as well.
        RedBean.GamePlay.instance.GetComponentInChildren<RedBeanGame.GameStep_2>(true).cookingProgressSlider.value = doneness;
        return Play(player, "click GamePlay/Step_2/StopButton", "click GamePlay/Step_3/Saealsim/흰새알심", "click GamePlay/Step_3/NextButton");
    }

    [Fact]
    public void PlayedThroughToItsResult()
    {
        Player player = new Player("redbean");
        // At the rate the settings test shows (4 s of 20 reaching 0.3 of 1.5), wait 5 with the
        // default 10 reaches 0.75, inside the band where these picks with 쑥새알심 score 90.
        string screen = Play(player, Pick("팥", "찹쌀", "설탕").Prepend("click Intro/StartButton").Concat(new[] {
            "click GamePlay/Step_1/NextButton", "wait 5", "click GamePlay/Step_2/StopButton",
            "click GamePlay/Step_3/Saealsim/쑥새알심", "click GamePlay/Step_3/NextButton" }).ToArray());

        Assert.Contains("GameOver/Final/Text_FinalScore: \"90\"", screen);
        Assert.Contains("GameOver/Final/Message/Text_FinalMessage: \"맛이 조금 특이하지만,\\n맛있어요!\"", screen);
        Assert.Contains("GameOver/FinalImage: image=redbean_soup_쑥새알심", screen);
    }

    [Fact]
    public void SettingsAreReadAndTheSliderFollowsCookingDuration()
    {
        Player player = new Player("redbean");
        RedBean.RedBeanGameManager manager = RedBean.RedBeanGameManager.instance;
        // The manager starts with cooking_duration 10 and cook_shake_count 3.
        Assert.Equal(10, manager.cooking_duration);
        Assert.Equal(3, manager.cook_shake_count);

        manager.cooking_duration = 20;
        string screen = Play(player, Pick("팥", "찹쌀", "설탕").Prepend("click Intro/StartButton").Concat(new[] { "click GamePlay/Step_1/NextButton", "wait 4" }).ToArray());
        // At 20 s per cook the slider gains 1.5/20 per second, so 4 s gives 0.3 of its 1.5
        // maximum.
        Assert.Contains("GamePlay/Step_2/Slider: slider=0.3/1.5", screen);

        manager.cooking_duration = 0;
        Play(player, "click GamePlay/RestartButton", "click Intro/StartButton", "click GamePlay/Step_1/Ingredients/팥", "click GamePlay/Step_1/Ingredients/찹쌀", "click GamePlay/Step_1/Ingredients/설탕", "click GamePlay/Step_1/NextButton");
        // After cooking_duration is set to 0, restarting and reaching step 2 leaves it at 10
        // again.
        Assert.Equal(10, manager.cooking_duration);
    }

    [Fact]
    public void ManualOpensAndClosesAndRestartStartsClean()
    {
        Player player = new Player("redbean");
        Assert.Contains("Manual: image=manual_pc", Play(player, "click Intro/ManualButton"));
        Assert.DoesNotContain("Manual:", Play(player, "click Manual/CloseButton"));

        Play(player, Pick("팥", "찹쌀", "설탕").Prepend("click Intro/StartButton").ToArray());
        Assert.Contains("Manual: image=manual_pc", Play(player, "click GamePlay/ManualButton"));
        // Restart from the game screen returns to the intro and removes GamePlay.
        string screen = Play(player, "click Manual/CloseButton", "click GamePlay/RestartButton");
        Assert.Contains("Intro/StartButton", screen);
        Assert.DoesNotContain("GamePlay", screen);

        screen = Play(player, "click Intro/StartButton");
        Assert.Contains("GamePlay/Indicator/1/Active", screen);
        // No pick from the earlier round remains, and a new pick fills slot 1.
        Assert.DoesNotContain("Selected", screen);
        Assert.Contains("GamePlay/Step_1/Selected/1: texture=selected_팥", Play(player, "click GamePlay/Step_1/Ingredients/팥"));
    }

    [Fact]
    public void StepAlertsKeepTheStep()
    {
        Player player = new Player("redbean");
        string screen = Play(player, "click Intro/StartButton", "click GamePlay/Step_1/Ingredients/찹쌀", "click GamePlay/Step_1/NextButton");
        // With one ingredient Next alerts that 3 are needed, and the indicator stays on step 1.
        Assert.Contains("GamePlay/AlertBox/Message: \"재료를 3개 선택해 주세요.\"", screen);
        Assert.Contains("GamePlay/Indicator/1/Active", screen);

        screen = Play(player, Pick("찹쌀가루", "설탕").Append("click GamePlay/Step_1/NextButton").ToArray());
        // 찹쌀 is still picked, so 찹쌀가루 and 설탕 make three without 팥, and Next alerts that 팥 is
        // required.
        Assert.Contains("GamePlay/AlertBox/Message: \"팥은 무조건 선택해야 해요.\"", screen);
        Assert.Contains("GamePlay/Step_1/NextButton", screen);

        // Clear empties the picks so a valid three can be chosen.
        Play(player, "click GamePlay/Step_1/ClearButton", "click GamePlay/Step_1/Ingredients/팥", "click GamePlay/Step_1/Ingredients/찹쌀", "click GamePlay/Step_1/Ingredients/설탕", "click GamePlay/Step_1/NextButton");
        screen = Play(player, "click GamePlay/Step_2/StopButton", "click GamePlay/Step_3/NextButton");
        // Stopping at once and pressing Next with no 새알심 alerts and keeps step 3.
        Assert.Contains("GamePlay/AlertBox/Message: \"새알심을 선택해 주세요.\"", screen);
        Assert.Contains("GamePlay/Indicator/3/Active", screen);
    }

    [Theory]
    [InlineData(0.705f, "80", "맛있지만,\\n팥을 덜 삶은 것 같아요.", "팥", "찹쌀", "찹쌀가루")]
    [InlineData(0.715f, "100", "최고의 팥죽이에요!", "팥", "찹쌀", "찹쌀가루")]
    [InlineData(1.005f, "90", "맛이 조금 특이하지만,\\n맛있어요!", "팥", "찹쌀", "설탕")]
    [InlineData(1.015f, "60", "뭔가 이상한 맛이 나고,\\n팥을 너무 오래\\n삶은 것 같아요.", "팥", "설탕", "소금")]
    public void TagBandsAndScores(float doneness, string score, string message, params string[] ingredients)
    {
        string screen = Result(doneness, ingredients);

        Assert.Contains("GameOver/Final/Text_FinalScore: \"" + score + "\"", screen);
        Assert.Contains("GameOver/Final/Message/Text_FinalMessage: \"" + message + "\"", screen);
    }

    [Fact]
    public void IngredientPicksRepeatsOverflowAndClear()
    {
        Player player = new Player("redbean");
        string screen = Play(player, Pick("팥", "팥").Prepend("click Intro/StartButton").ToArray());
        // The second 팥 alerts as a repeat and leaves only slot 1 filled.
        Assert.Contains("GamePlay/AlertBox/Message: \"이미 선택한 재료예요.\"", screen);
        Assert.DoesNotContain("Selected/2", screen);

        screen = Play(player, Pick("찹쌀", "설탕", "소금"));
        // 찹쌀 and 설탕 fill slots 2 and 3; 소금, a fourth pick, is not shown selected, while 설탕's
        // button carries its Mask/Selected mark.
        Assert.Contains("GamePlay/Step_1/Selected/3: texture=selected_설탕", screen);
        Assert.DoesNotContain("소금: texture=selected", screen);
        Assert.Contains("GamePlay/Step_1/Ingredients/설탕/Mask/Selected", screen);

        screen = Play(player, "click GamePlay/Step_1/ClearButton");
        Assert.DoesNotContain("Selected", screen);
        // Clear removes every selection, and 소금 then takes slot 1.
        Assert.Contains("GamePlay/Step_1/Selected/1: texture=selected_소금", Play(player, "click GamePlay/Step_1/Ingredients/소금"));
    }
}
