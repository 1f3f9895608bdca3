/*
 * Drives the parts scene and the redbean intro through Player commands and checks the printed
 * screen text with substring and regex matches. Each test builds its own Player, and Play,
 * imported from RedBeanTests, runs several commands and returns the screen after the last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static RedBeanTests;

/// <summary>The parts scene (yut, stage result, weed), the custom button and the manual image.</summary>
public class PartsTests
{
    [Fact]
    public void YutThrowShowsItsFlatSticks()
    {
        Player player = new Player("parts");
        // Expected number of sticks shown flat for each result; 모 expects none.
        Dictionary<string, int> flatSides = new Dictionary<string, int> { ["도"] = 1, ["개"] = 2, ["걸"] = 3, ["윷"] = 4, ["모"] = 0 };
        HashSet<string> seen = new HashSet<string>();
        // Stops once all five results have been seen; the 200 bound keeps the loop finite.
        for (int i = 0; i < 200 && seen.Count < 5; i++)
        {
            // The Show argument cycles 0, 1, 2; with 0 or 1 the screen must offer 다음 윷 던지기, with 2
            // 결과 확인하기.
            string screen = player.Run("call Yut Show " + i % 3);
            string result = Regex.Match(screen, "Yut/Result: \"(.)\"").Groups[1].Value;
            // Counts yut_flat images under Yut/<digit> against the expected count, e.g. 걸 needs
            // exactly three.
            Assert.Equal(flatSides[result], Regex.Matches(screen, @"Yut/\d: image=yut_flat").Count);
            Assert.Contains(i % 3 < 2 ? "\"다음 윷 던지기\"" : "\"결과 확인하기\"", screen);
            seen.Add(result);
        }
        Assert.Equal(5, seen.Count);
    }

    [Fact]
    public void StageResultShowsItsStage()
    {
        Player player = new Player("parts");
        string screen = player.Run("call StageResult SetShow 3 false");
        // The step, result, fail image and fail button must appear on consecutive lines, and the
        // step text keeps its trailing space.
        Assert.Contains("StageResult/Step: \"3단계 \"\nStageResult/Result: \"실패!\"\nStageResult/FailImage: image=stage_fail\nStageResult/FailButton", screen);
        Assert.Contains("StageResult/ButtonText: \"결과 보기\"", screen);
        Assert.DoesNotContain("Success", screen);

        screen = player.Run("call StageResult SetShow 2 true");
        Assert.Contains("StageResult/Step: \"2단계 \"\nStageResult/Result: \"성공!\"\nStageResult/SuccessImage: image=stage_success\nStageResult/SuccessButton", screen);
        Assert.Contains("StageResult/ButtonText: \"다음 단계로\"", screen);
        Assert.DoesNotContain("Fail", screen);
    }

    [Fact]
    public void WeedLivesAndDies()
    {
        Player player = new Player("parts");
        // Alpha is 0.0 at the start and 0.5 after 0.48 s; after 2.98 s in total the alpha suffix
        // is gone, and by 7.98 s the weed is off the screen.
        Assert.Matches(@"Weed: image=weed_[123] alpha=0\.0", player.Run("call Weed StartLifeCycle"));
        Assert.Matches(@"Weed: image=weed_[123] alpha=0\.5", player.Run("wait 0.48"));
        Assert.Matches(@"Weed: image=weed_[123]$", player.Run("wait 2.5"));
        Assert.DoesNotContain("Weed", player.Run("wait 5"));

        player = new Player("parts");
        Play(player, "call Weed StartLifeCycle", "wait 1.5");
        // Cut after 1.5 s, the weed switches to weed_cut at alpha 0.96 and position (2,3.2).
        Assert.Matches(@"Weed: image=weed_cut alpha=0\.96 pos=\(2,3\.2\)$", player.Run("call Weed OnCut"));
        // The second cut returns only this message, so a weed is cut once.
        Assert.Equal("콜라이더가 꺼져 있어 닿지 않음: Weed", player.Run("call Weed OnCut"));
        // Half a second later the cut weed is at (27,43.2) with alpha 0.46; another half second
        // removes it.
        Assert.Matches(@"Weed: image=weed_cut alpha=0\.46 pos=\(27,43\.2\)$", player.Run("wait 0.5"));
        Assert.DoesNotContain("Weed", player.Run("wait 0.5"));
    }

    [Fact]
    public void CustomButtonFollowsThePointer()
    {
        Player player = new Player("redbean");
        Assert.Contains("Intro/StartButton: image=StartButton_hover [click]\nIntro/StartButton/Label: \"게임 시작\" y=8", player.Run("call Intro/StartButton OnPointerEnter 0,0"));
        Assert.Contains("Intro/StartButton: image=StartButton_pressed [click]\nIntro/StartButton/Label: \"게임 시작\"\n", player.Run("call Intro/StartButton OnPointerDown 0,0"));
        // Releasing at 500,0, away from the button, returns it to normal and label y=4 while the
        // intro stays.
        string screen = player.Run("call Intro/StartButton OnPointerUp 500,0");
        Assert.Contains("Intro/StartButton: image=StartButton_normal [click]\nIntro/StartButton/Label: \"게임 시작\" y=4", screen);

        // Pressing, leaving and releasing back at 0,0 counts as a click: step 1's indicator
        // appears and the intro is gone.
        screen = Play(player, "call Intro/StartButton OnPointerDown 0,0", "call Intro/StartButton OnPointerExit 500,0", "call Intro/StartButton OnPointerUp 0,0");
        Assert.Contains("GamePlay/Indicator/1/Active", screen);
        Assert.DoesNotContain("Intro", screen);
    }

    [Fact]
    public void ManualImageFollowsThePlatform()
    {
        Assert.Contains("Manual: image=manual_pc", new Player("redbean").Run("click Intro/ManualButton"));
        // The default LinuxPlayer gives manual_pc; a WebGLPlayer Player gives manual_web.
        Assert.Contains("Manual: image=manual_web", new Player("redbean", UnityEngine.RuntimePlatform.WebGLPlayer).Run("click Intro/ManualButton"));
    }
}
