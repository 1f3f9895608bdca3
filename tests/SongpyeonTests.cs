/*
 * Plays the 송편 game of the songpyeon scene through Player commands: three fillings in step 1, a
 * main and a sub dough in step 2, a shape in step 3 and a timed steam in step 4, then checks the
 * printed score and message. Result plays a whole round and writes the step-4 slider directly, and
 * can reuse a Player so a test can go on from the game-over screen.
 */
using System.Linq;
using Xunit;
using static RedBeanTests;

/// <summary>The 송편 game, played through the example's songpyeon scene.</summary>
public class SongpyeonTests
{
    /// <summary>
    /// E.g. 설탕 becomes click GamePlay/Step_1/Ingredients/설탕.
    /// </summary>
    static string[] Fill(params string[] fillings) => fillings.Select(name => "click GamePlay/Step_1/Ingredients/" + name).ToArray();

    // Plays to the steaming step with these choices and the 꽃 shape, stops the slider at steaming.
    static string Result(string[] fillings, string main, string sub, float steaming, Player player = null)
    {
        // A new Player is made only when none is passed; StepsResetWhenEnteredAgain passes its own
        // to keep playing after the result.
        player ??= new Player("songpyeon");
        Play(player, Fill(fillings).Prepend("click Intro/StartButton").Concat(new[] {
            "click GamePlay/Step_1/NextButton", "click GamePlay/Step_2/Main/" + main, "click GamePlay/Step_2/Sub/" + sub,
            "click GamePlay/Step_2/NextButton", "click GamePlay/Step_3/Shapes/2", "click GamePlay/Step_3/NextButton" }).ToArray());
        // Written after Step_3's Next has entered step 4, so Stop reads this value.
        SongpyeonMaking.GamePlay.instance.GetComponentInChildren<SongpyeonMaking.GameStep_4>(true).cookingProgressSlider.value = steaming;
        return Play(player, "click GamePlay/Step_4/StopButton");
    }

    [Fact]
    public void PlayedThroughToItsResultAndRestarted()
    {
        Player player = new Player("songpyeon");
        // wait 5 must leave the slider inside the band that scores 100 for this recipe, as 0.715
        // does in the theory below; shape 1 gives the 조개 image.
        string screen = Play(player, Fill("강낭콩", "설탕", "볶은깨").Prepend("click Intro/StartButton").Concat(new[] {
            "click GamePlay/Step_1/NextButton", "click GamePlay/Step_2/Main/멥쌀가루", "click GamePlay/Step_2/Sub/물",
            "click GamePlay/Step_2/NextButton", "click GamePlay/Step_3/Shapes/1", "click GamePlay/Step_3/NextButton",
            "wait 5", "click GamePlay/Step_4/StopButton" }).ToArray());

        Assert.Contains("GameOver/Text_FinalScore: \"100\"", screen);
        Assert.Contains("GameOver/Message/Text_FinalMessage: \"최고의 송편이에요!\"", screen);
        Assert.Contains("GameOver/FinalImage: image=songpyeon_조개", screen);
        // Restart from game over returns to the intro and removes GameOver.
        screen = Play(player, "click GameOver/RestartButton");
        Assert.Contains("Intro/StartButton", screen);
        Assert.DoesNotContain("GameOver", screen);
    }

    [Fact]
    public void StepAlertsKeepTheStep()
    {
        Player player = new Player("songpyeon");
        // Next with nothing picked alerts that 3 are needed and keeps step 1.
        string screen = Play(player, "click Intro/StartButton", "click GamePlay/Step_1/NextButton");
        Assert.Contains("GamePlay/AlertBox/Message: \"재료를 3개 선택해 주세요.\"", screen);
        Assert.Contains("GamePlay/Indicator/1/Active", screen);

        // Odd fillings pass step 1; with only the main dough chosen, step 2 alerts that 2 are
        // needed.
        screen = Play(player, Fill("치즈", "간장", "멸치").Concat(new[] { "click GamePlay/Step_1/NextButton", "click GamePlay/Step_2/Main/밀가루", "click GamePlay/Step_2/NextButton" }).ToArray());
        Assert.Contains("GamePlay/AlertBox/Message: \"재료를 2개 선택해 주세요.\"", screen);
        Assert.Contains("GamePlay/Indicator/2/Active", screen);

        // 우유 completes step 2, and Next on step 3 without a shape alerts and keeps step 3.
        screen = Play(player, "click GamePlay/Step_2/Sub/우유", "click GamePlay/Step_2/NextButton", "click GamePlay/Step_3/NextButton");
        Assert.Contains("GamePlay/AlertBox/Message: \"송편 모양을 선택해 주세요.\"", screen);
        Assert.Contains("GamePlay/Indicator/3/Active", screen);
    }

    [Theory]
    [InlineData("강낭콩,설탕,볶은깨", "멥쌀가루", "물", 0.715f, "100", "최고의 송편이에요!")]
    [InlineData("강낭콩,설탕,치즈", "멥쌀가루", "우유", 0.705f, "40", "속 재료가 조금\\n이상하고, 덜 찐 것 같아요!")]
    [InlineData("강낭콩,설탕,치즈", "밀가루", "물", 0.715f, "60", "속 재료와 반죽이\\n조금 이상한 것 같아요!")]
    [InlineData("강낭콩,치즈,간장", "밀가루", "물", 1.005f, "50", "속 재료와 반죽이\\n조금 이상한 것 같아요!")]
    [InlineData("치즈,간장,멸치", "감자전분", "식용유", 1.015f, "30", "속 재료와 반죽이\\n조금 이상하고,\\n너무 오래 찐 것 같아요!")]
    public void TagBandsAndScores(string fillings, string main, string sub, float steaming, string score, string message)
    {
        // Fillings arrive as one comma-separated string, e.g. 강낭콩,설탕,볶은깨.
        string screen = Result(fillings.Split(','), main, sub, steaming);

        Assert.Contains("GameOver/Text_FinalScore: \"" + score + "\"", screen);
        Assert.Contains("GameOver/Message/Text_FinalMessage: \"" + message + "\"", screen);
    }

    [Fact]
    public void PicksRepeatsOverflowAndClear()
    {
        Player player = new Player("songpyeon");
        string screen = Play(player, Fill("설탕", "설탕").Prepend("click Intro/StartButton").ToArray());
        // The second 설탕 alerts as a repeat and leaves only slot 1 filled.
        Assert.Contains("GamePlay/AlertBox/Message: \"이미 선택한 재료예요.\"", screen);
        Assert.DoesNotContain("Selected/2", screen);

        screen = Play(player, Fill("치즈", "간장", "멸치"));
        // 치즈 and 간장 fill slots 2 and 3; 멸치 as a fourth pick is not marked selected.
        Assert.Contains("GamePlay/Step_1/Selected/3: texture=selected_간장", screen);
        Assert.DoesNotContain("멸치/Selected", screen);

        screen = Play(player, "click GamePlay/Step_1/ClearButton");
        Assert.DoesNotContain("Selected", screen);
        screen = Play(player, Fill("강낭콩", "설탕", "볶은깨").Concat(new[] { "click GamePlay/Step_1/NextButton", "click GamePlay/Step_2/Main/밀가루", "click GamePlay/Step_2/Main/밀가루" }).ToArray());
        // A second 밀가루 click alerts as a repeat.
        Assert.Contains("GamePlay/AlertBox/Message: \"이미 선택한 재료예요.\"", screen);
        screen = Play(player, "click GamePlay/Step_2/Main/멥쌀가루");
        // Another main while one is held does not replace it: the main slot still shows 밀가루.
        Assert.Contains("GamePlay/Step_2/Selected/main: texture=dough_밀가루", screen);

        screen = Play(player, "click GamePlay/Step_2/ClearButton", "click GamePlay/Step_2/Main/멥쌀가루");
        // Step 2's Clear frees the main slot for 멥쌀가루.
        Assert.Contains("GamePlay/Step_2/Selected/main: texture=dough_멥쌀가루", screen);
    }

    [Fact]
    public void StepsResetWhenEnteredAgain()
    {
        Player player = new Player("songpyeon");
        // 1.5 is the slider's maximum, as the 0/1.5 print below shows.
        Result(new[] { "강낭콩", "설탕", "볶은깨" }, "멥쌀가루", "물", 1.5f, player);
        string screen = Play(player, "click GameOver/RestartButton", "click Intro/StartButton");
        // After restart no pick from the earlier round is on screen.
        Assert.DoesNotContain("Selected/", screen);

        screen = Play(player, Fill("치즈", "간장", "멸치").Append("click GamePlay/Step_1/NextButton").ToArray());
        // On reaching step 2, no Selected slot from the earlier round shows.
        Assert.DoesNotContain("Selected/", screen);

        screen = Play(player, "click GamePlay/Step_2/Main/멥쌀가루", "click GamePlay/Step_2/Sub/물", "click GamePlay/Step_2/NextButton", "click GamePlay/Step_3/NextButton");
        // Step 3 asks for a shape again, so the earlier 꽃 choice is gone.
        Assert.Contains("GamePlay/AlertBox/Message: \"송편 모양을 선택해 주세요.\"", screen);

        screen = Play(player, "click GamePlay/Step_3/Shapes/0", "click GamePlay/Step_3/NextButton");
        // Shape 0 puts 반달 in the pot, no 꽃 remains, and the slider starts again at 0 of 1.5.
        Assert.Contains("GamePlay/Step_4/Slider: slider=0/1.5", screen);
        Assert.Contains("GamePlay/Step_4/Pot/반달", screen);
        Assert.DoesNotContain("GamePlay/Step_4/Pot/꽃", screen);
    }
}
