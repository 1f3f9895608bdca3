/*
 * Builds a named scene under one root object that stays inactive while children, components and
 * the fields the scripts read are wired, so that no script's Awake or OnEnable runs on a
 * half-built scene. Small helpers create each child by name, and those names form the paths that
 * both the game scripts (for example "Mask/Selected") and the Player's typed commands look up with
 * Transform.Find, so renaming a child breaks those lookups. Placeholder sprites and textures from
 * Art carry the asset's name, so the printed screen shows which picture an object holds.
 * Activating the root and running one frame then gives each script its Awake, OnEnable and Start
 * in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as the Inspector would: objects under an inactive root, the fields the
/// scripts read set on them, then the root activated and a first frame run. Art and sounds are
/// blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    public static GameObject Build(string name)
    {
        // The root is deactivated before any component is added, so AddComponent on it and its
        // children does not call Awake or OnEnable yet; with an active root, those would run at
        // once, before any of the fields below are set.
        GameObject root = new GameObject(name);
        root.SetActive(false);
        switch (name)
        {
            case "redbean": BuildRedBean(root); break;
            case "songpyeon": BuildSongpyeon(root); break;
            case "parts": BuildParts(root); break;
            // Player's constructor has already unloaded the previous scene by then, so an unknown
            // name leaves no scene loaded.
            default: throw new ArgumentException("장면이 없습니다: " + name);
        }
        root.SetActive(true);
        // This frame runs Start on each behaviour now active in the hierarchy, for example
        // SongpyeonMaking.GameManager.Start setting the Intro state, so the first printed screen
        // already shows the intro panel.
        Host.Frame();
        return root;
    }

    // 팥죽 게임
    static void BuildRedBean(GameObject root)
    {
        RedBean.RedBeanGameManager manager = root.AddComponent<RedBean.RedBeanGameManager>();
        manager.audioSource = root.AddComponent<AudioSource>();
        manager.audioClips = new List<AudioClip> { new AudioClip("button_click") };

        manager.introPanel = Node(root.transform, "Intro");
        Add<Image>(manager.introPanel.transform, "Title").sprite = Art("redbean_title");
        MakeUIButton(manager.introPanel.transform, "StartButton", "게임 시작", manager.OnStartButton);
        MakeUIButton(manager.introPanel.transform, "ManualButton", "게임 방법", manager.ShowManual);

        RedBean.GamePlay gamePlay = Add<RedBean.GamePlay>(root.transform, "GamePlay");
        Transform play = gamePlay.transform;
        // Three indicator steps, one for each RedBean.PlayState value.
        gamePlay.gameIndicator = Indicator(play, 3);

        RedBeanGame.GameStep_1 step1 = Add<RedBeanGame.GameStep_1>(play, "Step_1");
        step1.ingredientButtonParent = Node(step1.transform, "Ingredients").transform;
        step1.ingredientResources = new List<RedBeanGame.GameStep_1.IngredientResource>();
        // Resources and buttons are added in the same loop, so the i-th button under Ingredients
        // and the i-th resource entry are the same ingredient.
        foreach (string ingredient in new[] { "팥", "찹쌀", "찹쌀가루", "설탕", "소금", "밀가루", "녹두", "고춧가루" })
        {
            step1.ingredientResources.Add(new RedBeanGame.GameStep_1.IngredientResource { name = ingredient, image = new Texture("ingredient_" + ingredient), selectedImage = new Texture("selected_" + ingredient) });
            GameObject button = MakeButton(step1.ingredientButtonParent, ingredient, "", null, "Icon");
            Add<Image>(Node(button.transform, "Mask").transform, "Selected").sprite = Art("selected_mark");
        }
        step1.selectedIngredientParent = Slots(step1.transform, "Selected", "1", "2", "3");
        MakeButton(step1.transform, "ClearButton", "다시 고르기", step1.OnClickClearSelectedIngredient);
        MakeButton(step1.transform, "NextButton", "다음 단계", step1.OnClickNextStep);

        RedBeanGame.GameStep_2 step2 = Add<RedBeanGame.GameStep_2>(play, "Step_2");
        step2.cookingProgressSlider = Add<Slider>(step2.transform, "Slider");
        step2.cookingPotAnimator = Animated(step2.transform, "Pot", "redbean_pot");
        step2.fireAnimator = Animated(step2.transform, "Fire", "fire");
        MakeButton(step2.transform, "StopButton", "불 끄기", step2.OnClickStopCooking);

        RedBeanGame.GameStep_3 step3 = Add<RedBeanGame.GameStep_3>(play, "Step_3");
        step3.saealsimButtonParent = Node(step3.transform, "Saealsim").transform;
        // This one array fixes the order of both the buttons and the result sprites: GameStep_3
        // stores the chosen child index, so choosing 쑥새알심 (child 1) goes with finalSpriteList[1],
        // redbean_soup_쑥새알심.
        string[] saealsims = { "흰새알심", "쑥새알심", "호박새알심" };
        foreach (string saealsim in saealsims)
        {
            // No listener is passed here; GameStep_3.Initialize replaces the listeners with its
            // own on each start.
            GameObject button = MakeButton(step3.saealsimButtonParent, saealsim, saealsim);
            Add<Image>(button.transform, "Icon").sprite = Art("saealsim_" + saealsim);
            // GameStep_3 looks up exactly "Mask/Selected" under each button in Initialize and
            // OnClickSaealsim, so this nesting has to stay.
            Add<Image>(Node(button.transform, "Mask").transform, "Selected").sprite = Art("selected_mark");
        }
        MakeButton(step3.transform, "NextButton", "완성", step3.OnClickNextStep);

        gamePlay.gameViews = new List<GameObject> { step1.gameObject, step2.gameObject, step3.gameObject };
        gamePlay.alertBox = AlertBox(play);
        MakeUIButton(play, "RestartButton", "처음으로", gamePlay.OnClickRestart);
        MakeUIButton(play, "ManualButton", "게임 방법", gamePlay.OnClickShowManual);
        manager.gamePlay = gamePlay;

        RedBeanGame.GameOver gameOver = Add<RedBeanGame.GameOver>(root.transform, "GameOver");
        // Here the final texts sit under Final and Final/Message; the songpyeon scene places
        // Text_FinalScore directly under GameOver, so the two layouts are not interchangeable.
        Add<TextMeshProUGUI>(Node(gameOver.transform, "Final").transform, "Text_FinalScore");
        Add<TextMeshProUGUI>(Node(gameOver.transform.Find("Final"), "Message").transform, "Text_FinalMessage");
        gameOver.finalImage = Add<Image>(gameOver.transform, "FinalImage");
        gameOver.finalSpriteList = Array.ConvertAll(saealsims, saealsim => Art("redbean_soup_" + saealsim)).ToList();
        MakeUIButton(gameOver.transform, "RestartButton", "다시 하기", manager.OnReStartButton);
        manager.gameOver = gameOver;

        manager.manualPanel = Node(root.transform, "Manual");
        manager.manualPanel.AddComponent<Image>();
        UIMenual menual = manager.manualPanel.AddComponent<UIMenual>();
        menual.pc_sprites = Art("manual_pc");
        menual.web_sprites = Art("manual_web");
        MakeUIButton(manager.manualPanel.transform, "CloseButton", "닫기", manager.HideManual);
    }

    // 송편 게임
    static void BuildSongpyeon(GameObject root)
    {
        SongpyeonMaking.GameManager manager = root.AddComponent<SongpyeonMaking.GameManager>();
        manager.audioSource = root.AddComponent<AudioSource>();
        manager.audioClips = new List<AudioClip> { new AudioClip("button_click") };

        manager.introPanel = Node(root.transform, "Intro");
        Add<Image>(manager.introPanel.transform, "Title").sprite = Art("songpyeon_title");
        MakeUIButton(manager.introPanel.transform, "StartButton", "게임 시작", manager.OnStartButton);

        SongpyeonMaking.GamePlay gamePlay = Add<SongpyeonMaking.GamePlay>(root.transform, "GamePlay");
        Transform play = gamePlay.transform;
        // Four indicator steps, one for each SongpyeonMaking.PlayState value.
        gamePlay.gameIndicator = Indicator(play, 4);

        SongpyeonMaking.GameStep_1 step1 = Add<SongpyeonMaking.GameStep_1>(play, "Step_1");
        step1.ingredientButtonParent = Node(step1.transform, "Ingredients").transform;
        foreach (string ingredient in new[] { "강낭콩", "고추장", "설탕", "치즈", "간장", "멸치", "대파", "볶은 깨" })
        {
            step1.ingredientResourceList.Add(new SongpyeonMaking.GameStep_1.IngredientResource { name = ingredient, image = new Texture("ingredient_" + ingredient), selectedImage = new Texture("selected_" + ingredient) });
            // The button name drops spaces while the resource keeps them: "볶은 깨" becomes the child
            // "볶은깨". That way the path is one word, which the call command needs because Player
            // splits it on spaces.
            GameObject button = MakeButton(step1.ingredientButtonParent, ingredient.Replace(" ", ""), "", null, "Icon");
            // Unlike the red bean scene, the selected mark is a direct child of the button, with
            // no Mask in between.
            Add<Image>(button.transform, "Selected").sprite = Art("selected_mark");
        }
        step1.selectedIngredientParent = Slots(step1.transform, "Selected", "1", "2", "3");
        MakeButton(step1.transform, "ClearButton", "다시 고르기", step1.OnClickClearSelectedIngredient);
        MakeButton(step1.transform, "NextButton", "다음 단계", step1.OnClickNextStep);

        SongpyeonMaking.GameStep_2 step2 = Add<SongpyeonMaking.GameStep_2>(play, "Step_2");
        step2.mainIngredientButtonParent = DoughButtons(step2.transform, "Main", "멥쌀가루", "밀가루", "감자전분");
        step2.subIngredientButtonParent = DoughButtons(step2.transform, "Sub", "물", "우유", "식용유");
        // Two slots, one for the main dough ingredient and one for the liquid.
        step2.selectedIngredientParent = Slots(step2.transform, "Selected", "main", "sub");
        MakeButton(step2.transform, "ClearButton", "다시 고르기", step2.OnClickClearSelectedIngredient);
        MakeButton(step2.transform, "NextButton", "다음 단계", step2.OnClickNextStep);

        string[] shapes = { "반달", "조개", "꽃" };
        SongpyeonMaking.GameStep_3 step3 = Add<SongpyeonMaking.GameStep_3>(play, "Step_3");
        step3.songpyeonShapeButtonParent = Node(step3.transform, "Shapes").transform;
        for (int i = 0; i < shapes.Length; i++)
        {
            // Shape buttons are named by index ("0", "1", "2") and labelled with the shape, so a
            // shape's button name is its position in shapes.
            GameObject button = MakeButton(step3.songpyeonShapeButtonParent, i.ToString(), shapes[i]);
            button.AddComponent<Image>().sprite = Art("shape_" + shapes[i]);
            button.AddComponent<Animator>();
            Add<Image>(button.transform, "SelectedSign").sprite = Art("selected_sign");
        }
        step3.songpyeonPot = ShapePot(step3.transform, shapes);
        MakeButton(step3.transform, "NextButton", "다음 단계", step3.OnClickNextStep);

        SongpyeonMaking.GameStep_4 step4 = Add<SongpyeonMaking.GameStep_4>(play, "Step_4");
        step4.cookingProgressSlider = Add<Slider>(step4.transform, "Slider");
        step4.fireAnimator = Animated(step4.transform, "Fire", "fire");
        // Steps 3 and 4 each get their own pot with a child per shape, named after the shape.
        step4.songpyeonPot = ShapePot(step4.transform, shapes);
        step4.songpyeonPotAnimator = step4.songpyeonPot.gameObject.AddComponent<Animator>();
        MakeButton(step4.transform, "StopButton", "불 끄기", step4.OnClickStopCooking);

        gamePlay.gameViews = new List<GameObject> { step1.gameObject, step2.gameObject, step3.gameObject, step4.gameObject };
        gamePlay.alertBox = AlertBox(play);
        manager.gamePlay = gamePlay;

        SongpyeonMaking.GameOver gameOver = Add<SongpyeonMaking.GameOver>(root.transform, "GameOver");
        Add<TextMeshProUGUI>(gameOver.transform, "Text_FinalScore");
        Add<TextMeshProUGUI>(Node(gameOver.transform, "Message").transform, "Text_FinalMessage");
        gameOver.finalImage = Add<Image>(gameOver.transform, "FinalImage");
        // Built in shapes order, so index 2 is songpyeon_꽃, the same index as the "2" button in
        // step 3.
        gameOver.finalSpriteList = Array.ConvertAll(shapes, shape => Art("songpyeon_" + shape)).ToList();
        MakeUIButton(gameOver.transform, "RestartButton", "다시 하기", manager.OnReStartButton);
        manager.gameOver = gameOver;
    }

    // 윷 결과, 단계 결과 패널, 잡초
    static void BuildParts(GameObject root)
    {
        YutResult yut = Add<YutResult>(root.transform, "Yut");
        yut.sprites = new[] { Art("yut_flat"), Art("yut_round") };
        yut.Yuts = Array.ConvertAll(new[] { "1", "2", "3", "4" }, stick => Add<Image>(yut.transform, stick));
        yut.resultText = Add<TextMeshProUGUI>(yut.transform, "Result");
        // The button has no text of its own, and with no image child its only text is the Label
        // child, so GetComponentInChildren returns that Label.
        yut.buttonText = MakeButton(yut.transform, "NextButton", "").GetComponentInChildren<TextMeshProUGUI>();
        // The part is deactivated while the root is still inactive, so activating the root does
        // not reach it: its Awake and OnEnable wait until something activates it.
        yut.gameObject.SetActive(false);

        PlayStepResult stageResult = Add<PlayStepResult>(root.transform, "StageResult");
        stageResult.stepText = Add<TextMeshProUGUI>(stageResult.transform, "Step");
        stageResult.resultText = Add<TextMeshProUGUI>(stageResult.transform, "Result");
        // Success comes first and Fail second, both here and in buttons below.
        stageResult.resultImages = new[] { "Success", "Fail" }.Select(kind => { Image image = Add<Image>(stageResult.transform, kind + "Image"); image.sprite = Art("stage_" + kind.ToLower()); return image; }).ToArray();
        stageResult.buttons = new[] { MakeButton(stageResult.transform, "SuccessButton", ""), MakeButton(stageResult.transform, "FailButton", "") };
        stageResult.buttonText = Add<TextMeshProUGUI>(stageResult.transform, "ButtonText");
        stageResult.gameObject.SetActive(false);

        Weed.Weed weed = Add<Weed.Weed>(root.transform, "Weed");
        weed.gameObject.AddComponent<Image>();
        // Player.Call checks this collider: while it is disabled, a call on Weed is answered with
        // the collider message instead of reaching a method.
        weed.gameObject.AddComponent<BoxCollider2D>();
        weed.weedSpriteList = new List<Sprite> { Art("weed_1"), Art("weed_2"), Art("weed_3"), Art("weed_cut") };
    }

    static GameObject Node(Transform parent, string name)
    {
        GameObject gameObject = new GameObject(name);
        // The child follows its parent's active state, so under the inactive root it is not active
        // in the hierarchy either.
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    static T Add<T>(Transform parent, string name) where T : Component, new() => Node(parent, name).AddComponent<T>();

    static Sprite Art(string name) => new Sprite(new Texture(name));

    // A Button with its label; the image child, when named, comes first so that the step finds it.
    static GameObject MakeButton(Transform parent, string name, string label, UnityAction onClick = null, string rawImage = null)
    {
        GameObject button = Node(parent, name);
        Button component = button.AddComponent<Button>();
        if (onClick != null) component.onClick.AddListener(onClick);
        if (rawImage != null) Add<RawImage>(button.transform, rawImage);
        Add<TextMeshProUGUI>(button.transform, "Label").text = label;
        return button;
    }

    static void MakeUIButton(Transform parent, string name, string label, UnityAction onClick)
    {
        GameObject gameObject = Node(parent, name);
        gameObject.AddComponent<Image>();
        UIButton button = gameObject.AddComponent<UIButton>();
        foreach (string state in new[] { "normal", "hover", "pressed" })
        {
            // Sets the private fields normalSprite, hoverSprite and pressedSprite, for example
            // StartButton_hover. GetField only finds fields declared on UIButton itself, not
            // private ones inherited from a base class, and a name it cannot find makes the build
            // throw.
            Serialize(button, state + "Sprite", Art(name + "_" + state));
        }
        Add<TextMeshProUGUI>(gameObject.transform, "Label").text = label;
        // A new UnityEvent replaces whatever the field held, so the listener added next is its
        // only one.
        button.onClick = new UnityEvent();
        button.onClick.AddListener(onClick);
    }

    // Private [SerializeField] fields are set by reflection, as Unity's serializer sets them.
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    // One child a step, each with its "Active" mark.
    static GameObject Indicator(Transform parent, int steps)
    {
        GameObject indicator = Node(parent, "Indicator");
        // Children are named from 1 while their index starts at 0: the first step is child 0,
        // named "1".
        for (int i = 1; i <= steps; i++)
        {
            Image step = Add<Image>(indicator.transform, i.ToString());
            step.sprite = Art("indicator_step");
            Add<Image>(step.transform, "Active").sprite = Art("indicator_active");
        }
        return indicator;
    }

    // The message comes before the close button, so that ShowAlert finds the message's text.
    static GameObject AlertBox(Transform parent)
    {
        GameObject alertBox = Node(parent, "AlertBox");
        alertBox.AddComponent<Image>().sprite = Art("alert_box");
        Add<TextMeshProUGUI>(alertBox.transform, "Message");
        // Closing only deactivates the box; nothing else is notified.
        MakeButton(alertBox.transform, "CloseButton", "확인", () => alertBox.SetActive(false));
        return alertBox;
    }

    static Transform Slots(Transform parent, string name, params string[] slots)
    {
        Transform slotParent = Node(parent, name).transform;
        foreach (string slot in slots) Add<RawImage>(slotParent, slot);
        return slotParent;
    }

    static Transform DoughButtons(Transform parent, string name, params string[] ingredients)
    {
        Transform buttonParent = Node(parent, name).transform;
        foreach (string ingredient in ingredients)
        {
            GameObject button = MakeButton(buttonParent, ingredient, ingredient, null, "mainImage");
            // Both main and liquid buttons use the child name mainImage for their picture.
            button.transform.Find("mainImage").GetComponent<RawImage>().texture = new Texture("dough_" + ingredient);
            Add<Image>(button.transform, "Selected").sprite = Art("selected_mark");
        }
        return buttonParent;
    }

    static Transform ShapePot(Transform parent, string[] shapes)
    {
        Image pot = Add<Image>(parent, "Pot");
        pot.sprite = Art("songpyeon_pot");
        // One child per shape, named after it, under the pot.
        foreach (string shape in shapes) Add<Image>(pot.transform, shape).sprite = Art("pot_" + shape);
        return pot.transform;
    }

    static Animator Animated(Transform parent, string name, string art)
    {
        Animator animator = Add<Animator>(parent, name);
        animator.gameObject.AddComponent<Image>().sprite = Art(art);
        return animator;
    }
}
