using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // ---- Main scene (the chapter map) ----
        // One chapter's walk, in page coordinates (x, y pairs): the start below stage 1, then each
        // stage's stop point at index 2k + 1 with a step between, the chapter's end at 21 (stage 11)
        // and a point past it toward the next page. Stages 1-5 run along the bottom row, 6-10 back
        // along the upper one.
        static readonly float[] mainPath =
        {
            -3.2f, -3.4f, -3.2f, -2, -2.4f, -2, -1.6f, -2, -0.8f, -2, 0, -2, 0.8f, -2, 1.6f, -2, 2.4f, -2, 3.2f, -2,
            3.2f, -0.5f, 3.2f, 1, 2.4f, 1, 1.6f, 1, 0.8f, 1, 0, 1, -0.8f, 1, -1.6f, 1, -2.4f, 1, -3.2f, 1,
            -3.2f, 2.6f, -1.6f, 2.6f, 4.2f, 2.6f,
        };

        static MainPlayerMove.POSITION Heading(Vector3 d)
        {
            if (Math.Abs(d.x) > Math.Abs(d.y)) return d.x > 0 ? MainPlayerMove.POSITION.RIGHT : MainPlayerMove.POSITION.LEFT;
            return d.y > 0 ? MainPlayerMove.POSITION.UP : MainPlayerMove.POSITION.DOWN;
        }

        static void BuildMain()
        {
            Camera(0, 0, -10, 0);
            // Behind the pages and not on the map, so a drag where no button is lands on it.
            var bg = Obj("BackGround", null, 0, 0, 2, "BackGround");
            Spr(bg, "mainBg");
            Box(bg, 200, 30, 1);

            // Built before the manager, so the map is in place when the manager starts.
            var map = Obj("MapController").AddComponent<MapPositionsetting>();
            map.map = new GameObject[12];
            var locks = new GameObject[12];
            var bgs = new GameObject[12];
            int n = mainPath.Length / 2;
            for (int c = 0; c < 12; c++)
            {
                var page = Obj("Chapter" + (c + 1), map.transform, c * 8.4f);
                map.map[c] = page;
                Spr(bgs[c] = Obj("ChapterBg" + (c + 1), page.transform, 0, 0, 1), "chapterBg" + (c + 1));
                var bm = page.AddComponent<ButtonManager>();
                bm.chapterNum = c + 1;
                bm.clearBtn = S("stageBtn");
                bm.unClearBtn = S("unClearBtn");
                bm.skipBtn = S("skipBtn");
                bm.nextStageBtn = S("nextBtn");
                bm.playerMovePoint = new Vector3[n];
                bm.pos = new MainPlayerMove.POSITION[n];
                for (int i = 0; i < n; i++) bm.playerMovePoint[i] = new Vector3(mainPath[2 * i], mainPath[2 * i + 1], 0);
                for (int i = 0; i < n; i++) bm.pos[i] = Heading(bm.playerMovePoint[Math.Max(i, 1)] - bm.playerMovePoint[Math.Max(i, 1) - 1]);
                bm.stopPoint = new int[11];
                bm.Btn = new GameObject[10];
                for (int s = 0; s < 11; s++) bm.stopPoint[s] = 2 * s + 1;
                for (int s = 0; s < 10; s++)
                {
                    var p = bm.playerMovePoint[bm.stopPoint[s]];
                    bm.Btn[s] = Obj((s + 1).ToString(), page.transform, p.x, p.y, 0, "StageBtn");
                    Spr(bm.Btn[s], "unClearBtn");
                    Box(bm.Btn[s]);
                }
                // The lock sits between the two rows of stage buttons, in front of the page.
                locks[c] = Obj("Lock" + (c + 1), page.transform, 0, -0.5f, -1, "lockImage");
                Spr(locks[c], "lockSprite");
                Box(locks[c], 3, 2, 1);
            }

            // Along the top of the screen: chapter n's marker at 2n - 2, a path dot after it.
            var markers = new MapMarkerChange[24];
            for (int i = 0; i < 24; i++)
            {
                string kind = i % 2 == 0 ? "marker" : "markerDot";
                markers[i] = Obj("Marker" + (i + 1), null, -4.0f + i * 0.35f, 4.3f, -2).AddComponent<MapMarkerChange>();
                Spr(markers[i].gameObject, kind + "UnClear");
                markers[i].unClearSpr = S(kind + "UnClear");
                markers[i].clearSpr = S(kind + "Clear");
                markers[i].playerPosSpr = S(kind + "PlayerPos");
            }
            var face = Obj("MapMarkerFace");
            Spr(face, "mapMarkerFace");

            var pointer = Obj("StagePointer", null, 0, 0, -0.5f);
            Spr(pointer, "stagePointer");
            var idle = pointer.AddComponent<StagePointerIdle>();
            idle.maxIdle = 0.15f;
            idle.lowIdle = -0.15f;
            idle.speed = 0.5f;

            var player = Obj("Player", null, 0, 0, -0.5f).AddComponent<MainPlayerMove>();
            Anim(player.gameObject);
            Spr(player.gameObject, "mainPlayer");

            var ads = Obj("UnityAds").AddComponent<UnityAds>();
            ads.lockBtn = locks;

            var m = Obj("MainManager").AddComponent<MainUIManager>();
            ads.mainManager = m;
            player.mainManager = m;
            m.mapController = map;
            m.buttonSet = map.map;
            m.lockImageSet = locks;
            m.lockImage = m.lockBtn = locks[0]; // read by no code
            m.stageBgSet = bgs;
            m.mapMarkerSet = markers;
            m.mapMarkerFace = face;
            m.stagePointer = pointer;
            m.stagePointerRenderer = pointer.GetComponent<SpriteRenderer>();
            m.player = player;
            m.rewardAds = ads;
            m.loadingObj = Curtain();
            Placeholders(m, S);

            // UI: the page buttons slide the map (nextMap / beforeMap, as the drag does); the
            // sound toggles sit in the pause popup, each showing the current state and switching
            // it when pressed.
            var next = Btn("NextButton", null, m.nextMap);
            Anim(next.gameObject);
            var before = Btn("BeforeButton", null, m.beforeMap);
            map.nextBtn = next;
            map.beforeBtn = before;
            m.nextUIBtn = next.gameObject;
            m.BeforeUIBtn = before.gameObject;
            Btn("PauseButton", null, m.pousePopupOn);
            m.pausePopup = Obj("PausePopup");
            Btn("PauseCloseButton", m.pausePopup.transform, m.pousePopupOff);
            m.bgmOnBtn = Btn("BgmOnButton", m.pausePopup.transform, () => m.bgmBtnChange(false)).gameObject;
            m.bgmOffBtn = Btn("BgmOffButton", m.pausePopup.transform, () => m.bgmBtnChange(true)).gameObject;
            m.soundOnBtn = Btn("SoundOnButton", m.pausePopup.transform, () => m.soundBtnChange(false)).gameObject;
            m.soundOffBtn = Btn("SoundOffButton", m.pausePopup.transform, () => m.soundBtnChange(true)).gameObject;
            m.pausePopup.SetActive(false);
        }
    }
}
