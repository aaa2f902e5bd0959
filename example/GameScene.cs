/*
 * Builds the Game scene in code: a camera looking straight down, the UI, gameplay and line
 * managers, and the objects and sprites they hold, all wired together by direct field assignments
 * and button callbacks. Fields keyed by a colour or tutorial name are found by reflection, so each
 * key used here must match a public field of DummyScript or TutorialManager; otherwise GetField
 * returns null and SetValue throws. Object creation goes through the shared Scenes helpers, and
 * sprites come from S, which keeps one Sprite per name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        // Frames that each tutorial's loop in TutorialManager shows.
        static readonly Dictionary<string, int> tutorialFrames = new Dictionary<string, int>
        {
            { "ch1St1", 7 }, { "ch1St3", 7 }, { "ch1St5", 8 }, { "ch1St9", 5 }, { "ch2St2", 8 }, { "ch3St1", 8 },
            { "ch3St7", 5 }, { "ch4St1", 8 }, { "ch5St1", 6 }, { "ch6St1", 8 }, { "ch7St1", 13 }, { "ch9St1", 12 },
            { "ch11St1", 8 },
        };

        /// <summary>
        /// Each name is mapped through S in argument order, so index order is the order given, e.g.
        /// ItemIcon[0] is "boneIcon"; arrays read by enum position depend on that order.
        /// </summary>
        static Sprite[] Sprites(params string[] names) { return names.Select(S).ToArray(); }

        /// <summary>
        /// A prefab with an Animator and a SpriteRenderer whose sprite is left unset.
        /// </summary>
        static GameObject Effect(string name)
        {
            var go = Host.Prefab(name);
            Anim(go);
            Spr(go);
            return go;
        }

        /// <summary>
        /// The object is deactivated right after creation, so it and anything later parented under
        /// it start hidden.
        /// </summary>
        static GameObject Hidden(string name, Transform parent = null)
        {
            var go = Obj(name, parent);
            go.SetActive(false);
            return go;
        }

        // The Game scene: a camera looking down on the board (screen X Y = board x z).
        static void BuildGame()
        {
            Camera(0, 10, 0, 90);
            var ui = Obj("GameUI").AddComponent<GameUIManager>();
            var gm = Obj("GameManager").AddComponent<GamePlayManager>();
            var lm = Obj("LineManager").AddComponent<LineManager>();

            gm.ghostFinishEffect = Effect("GhostEffect");
            gm.playerEffect = Effect("PlayerEffect");
            gm.smokeEffect = Effect("Smoke");
            // The order follows PlayerController.ITEMSLOT as GamePlayManager's field comment gives
            // it: bone, fire gun, frog, paper, parasol, tank.
            gm.ItemIcon = Sprites("boneIcon", "fireGunIcon", "frogIcon", "paperIcon", "parasolIcon", "tankIcon");
            // Left, right, up, down, the order GamePlayManager's comment gives for
            // finishChangeSpr.
            gm.finishChangeSpr = Sprites("finishLeftOpen", "finishRightOpen", "finishUpOpen", "finishDownOpen");
            gm.failObj = Obj("FailMark");
            Spr(gm.failObj, "failMark");

            // One PointerManager a player colour; those without a player switch themselves off.
            var pointer = Host.Prefab("Pointer");
            pointer.tag = "Pointer";
            Spr(pointer);
            // A thin 1 × 0.1 × 1 collider, the same size the board tiles get.
            Box(pointer, 1, 0.1f, 1);
            var dragArea = Host.Prefab("DragArea");
            Spr(dragArea, "dragArea");
            var dummy = Host.Prefab("Dummy");
            var dummyScript = dummy.AddComponent<DummyScript>();
            dummyScript.mySprite = Spr(dummy);
            string[] colours = { "black", "red", "blue", "purple" };
            // For "red" the redDummy field gets redDummyLeft, redDummyRight, redDummyUp,
            // redDummyDown, in that order.
            foreach (var c in colours)
                typeof(DummyScript).GetField(c).SetValue(dummyScript, Sprites(c + "DummyLeft", c + "DummyRight", c + "DummyUp", c + "DummyDown"));
            // Four managers in colour order black, red, blue, purple; all of them share the one
            // pointer, drag area and dummy prefab.
            lm.pointerManager = colours.Select(c =>
            {
                var pm = Obj(c + "Pointers", lm.transform).AddComponent<PointerManager>();
                // Fills only public Sprite fields still null; fields already set keep their
                // values.
                Placeholders<Sprite>(pm, S);
                pm.pointerObj = pointer;
                pm.dragAreaObj = dragArea;
                pm.dummyObj = dummy;
                return pm.gameObject;
            }).ToArray();

            // The UI, wired as the scene wires it.
            var bar = Obj("ButtonBar");
            ui.buttonAni = Anim(bar);
            // startBtnClick starts the round, or drops time scale back to 1 once started; the
            // quick button sets it to 2. Each also updates the UI's speed-up state.
            ui.startBtn = Btn("StartButton", bar.transform, () => { gm.startBtnClick(); ui.bSpeedUpFalse(); });
            ui.quicklyBtn = Btn("QuickButton", bar.transform, () => { gm.quickBtnClick(); ui.bSpeedUpTrue(); });
            ui.stopBtn = Btn("StopButton", bar.transform, ui.restartGame);
            ui.hintBtn = Btn("HintButton", bar.transform, ui.hintPopupOn);
            ui.hintOnBtn = Btn("HintOnButton", bar.transform, lm.getHint);
            ui.pauseBtn = Btn("PauseButton", null, ui.pausePopupOn);
            ui.pauseAni = Anim(ui.pauseBtn.gameObject);
            ui.restartBtn = Btn("RestartButton", null, ui.restartGame);
            ui.restartAni = Anim(ui.restartBtn.gameObject);
            // The save-hint button is not stored on the UI manager; only its callback links it to
            // the line manager.
            Btn("SaveHintButton", null, lm.setHint);

            ui.pausePopup = Obj("PausePopup");
            // The On button calls bgmBtnChange(false) and the Off button calls it with true, the
            // opposite of its own name; the sound pair works the same way.
            ui.bgmOnBtn = Btn("BgmOnButton", ui.pausePopup.transform, () => ui.bgmBtnChange(false)).gameObject;
            ui.bgmOffBtn = Btn("BgmOffButton", ui.pausePopup.transform, () => ui.bgmBtnChange(true)).gameObject;
            ui.soundOnBtn = Btn("SoundOnButton", ui.pausePopup.transform, () => ui.soundBtnChange(false)).gameObject;
            ui.soundOffBtn = Btn("SoundOffButton", ui.pausePopup.transform, () => ui.soundBtnChange(true)).gameObject;
            Btn("PauseCloseButton", ui.pausePopup.transform, ui.pausePopupOff);
            Btn("ExitButton", ui.pausePopup.transform, ui.exit);

            ui.successPopup = Obj("SuccessPopup");
            Btn("SuccessNextButton", ui.successPopup.transform, ui.successNext);
            Btn("SuccessExitButton", ui.successPopup.transform, ui.successExit);
            Btn("SuccessRestartButton", ui.successPopup.transform, ui.successRestart);
            // Closing the success popup also restarts the round.
            Btn("SuccessCloseButton", ui.successPopup.transform, () => { ui.successPopupOff(); ui.restartGame(); });

            // The ads object gets the UI manager, and the hint popup's ad button calls its
            // ShowRewardedAd.
            var ads = Obj("GameUnityAds").AddComponent<GameUnityAds>();
            ads.uiManager = ui;
            // Hint, fail and tutorial popups start inactive through Hidden; the pause and success
            // popups are created active.
            ui.hintPopup = Hidden("HintPopup");
            Btn("HintAdButton", ui.hintPopup.transform, ads.ShowRewardedAd);
            Btn("HintCloseButton", ui.hintPopup.transform, ui.hintPopupOff);

            ui.failPannel = Hidden("FailPanel");
            ui.failFAni = Anim(Obj("FailF", ui.failPannel.transform));
            ui.failAAni = Anim(Obj("FailA", ui.failPannel.transform));
            ui.failIAni = Anim(Obj("FailI", ui.failPannel.transform));
            ui.failLAni = Anim(Obj("FailL", ui.failPannel.transform));

            ui.tutorialPopup = Hidden("TutorialPopup");
            var tutorial = ui.tutorialPopup.AddComponent<TutorialManager>();
            // For "ch1St1" with 7 this makes a hidden ch1St1Tutorial under the popup, sets
            // TutorialManager.ch1St1Tutorial to it, then makes hidden children ch1St1Frame0 to
            // ch1St1Frame6 and sets them as ch1St1TutorialSet.
            foreach (var t in tutorialFrames)
            {
                var root = Hidden(t.Key + "Tutorial", ui.tutorialPopup.transform);
                typeof(TutorialManager).GetField(t.Key + "Tutorial").SetValue(tutorial, root);
                var frames = Enumerable.Range(0, t.Value).Select(i => Hidden(t.Key + "Frame" + i, root.transform)).ToArray();
                typeof(TutorialManager).GetField(t.Key + "TutorialSet").SetValue(tutorial, frames);
            }
            Btn("TutorialCloseButton", ui.tutorialPopup.transform, ui.tutorialPopupOff);
            ui.fingerObj = Obj("Finger");
            Spr(ui.fingerObj, "finger");

            ui.noTouchPanel = Obj("NoTouchPanel");
            ui.loadingObj = Curtain();
            // At y −1 it lies below the board's y 0, so under the camera at y 10 it is the
            // farthest layer.
            ui.bgImage = Spr(Obj("Background", null, 0, -1, 0));
            // Three background sprites kept for the UI manager to choose from.
            ui.bgSpr1 = S("background1");
            ui.bgSpr2 = S("background2");
            ui.bgSpr3 = S("background3");

            var number = Obj("StageNumber").AddComponent<stageNumObj>();
            // Indexed by digit, so numSet[7] is "number7"; the four renderers below show the tens
            // and units of chapter and stage.
            number.numSet = Enumerable.Range(0, 10).Select(i => S("number" + i)).ToArray();
            number.chapter10 = Spr(Obj("ChapterTens", number.transform));
            number.chapter1 = Spr(Obj("ChapterUnits", number.transform));
            number.stage10 = Spr(Obj("StageTens", number.transform));
            number.stage1 = Spr(Obj("StageUnits", number.transform));
        }
    }
}
