/*
 * Builds and caches the stage prefabs that MapData holds. MapDataPrefab walks 12 chapters × 10
 * stages, builds each one from its text file through Stage, and stores the arrays in MapData
 * fields found by reflection. Stage parses a file into a grid of tiles with open-edge flags, then
 * has Thing turn every other line into an object. Results are cached by file path, so the default
 * file shared by stages without their own file is built once. The map and object roots and the one
 * shared ghost slot survive scene loads through DontDestroyOnLoad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using static Example.Scenes;

namespace Example
{
    // The stage prefabs that MapData holds: for each chapter and stage a map (the board's tiles)
    // and an object set, read from levels/C-S.txt; a stage with no file takes levels/default.txt.
    // One thing a line, at board point X Z (screen X Y):
    //   road X1 Z1 X2 Z2              a straight run of road tiles
    //   player X Z COLOR              black, red, blue, purple
    //   ghost X Z COLOR FACING        left, right, up, down
    //   finish X Z COLOR EXIT         the side the ghosts leave by
    //   item X Z TAG                  BoneItem, FlameItem, FrogItem, PaperItem, ParasolItem, TankItem
    //   enemy X Z TAG [right]         FlowerEnemy, DogEnemy, SunEnemy, WallEnemy, SphinxEnemy, BrookEnemy
    //   fail X Z                      a GameFail object
    //   switch X Z COLOR on|off       orange, red, blue
    //   bridge X Z COLOR h|v on|off   over a tile without road; on|off is the value BridgeObj flips at its Start
    //   stiller X Z on|off            a ghost stiller
    public static class Levels
    {
        /// <summary>
        /// Height at which Put places every stage object, above the tiles at y 0.
        /// </summary>
        const float Up = 1.5f;
        /// <summary>
        /// Keyed by full file path; an entry is reused only while its map object still exists,
        /// since Unity's null check treats a destroyed object as null.
        /// </summary>
        static readonly Dictionary<string, (GameObject map, GameObject objs)> stages = new Dictionary<string, (GameObject, GameObject)>();
        /// <summary>
        /// One GhostSlot object, made on the first Stage call and handed to every player.
        /// </summary>
        static GameObject ghostSlot;

        public static GameObject MapDataPrefab()
        {
            var prefab = Host.Prefab("mapData");
            var data = prefab.AddComponent<MapData>();
            // Stage files are read from a levels folder beside the application's base directory.
            string dir = Path.Combine(AppContext.BaseDirectory, "levels");
            // File "3-7.txt" fills chapter 3's arrays at index 6; a missing file falls back to
            // default.txt.
            for (int c = 1; c <= 12; c++)
            {
                var maps = new GameObject[10];
                var objs = new GameObject[10];
                for (int s = 1; s <= 10; s++)
                {
                    string file = Path.Combine(dir, c + "-" + s + ".txt");
                    (maps[s - 1], objs[s - 1]) = Stage(File.Exists(file) ? file : Path.Combine(dir, "default.txt"));
                }
                // Fields chapter1Maps to chapter12Maps and chapter1Objs to chapter12Objs must
                // exist on MapData, or GetField returns null and SetValue throws.
                typeof(MapData).GetField("chapter" + c + "Maps").SetValue(data, maps);
                typeof(MapData).GetField("chapter" + c + "Objs").SetValue(data, objs);
            }
            return prefab;
        }

        static (GameObject, GameObject) Stage(string file)
        {
            if (stages.TryGetValue(file, out var made) && made.map != null) return made;
            if (ghostSlot == null)
            {
                ghostSlot = Host.Prefab("GhostSlot");
                // Layer 2 is Unity's Ignore Raycast layer, and the collider starts disabled.
                ghostSlot.layer = 2;
                ghostSlot.AddComponent<GhostSlotMove>();
                Box(ghostSlot, 0.5f, 0.5f, 0.5f).enabled = false;
                UnityEngine.Object.DontDestroyOnLoad(ghostSlot);
            }
            // Text after '#' is dropped and words are split on spaces without empties, so blank
            // and comment-only lines disappear and a[0] always exists: "road 0 0 3 0 # bottom"
            // becomes five words.
            var lines = File.ReadAllLines(file).Select(l => l.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Where(a => a.Length > 0).ToList();
            var map = Host.Prefab("Map");
            var objs = Host.Prefab("Objects");
            UnityEngine.Object.DontDestroyOnLoad(map);
            UnityEngine.Object.DontDestroyOnLoad(objs);

            // Road tiles open their edges to neighbouring road tiles and to bridges on their axis.
            var road = new HashSet<(int, int)>();
            // Maps a bridge's point to true when its line says h (horizontal).
            var bridges = new Dictionary<(int, int), bool>();
            foreach (var a in lines)
            {
                if (a[0] == "road")
                {
                    // The run is inclusive at both ends in either order: "road 3 0 0 0" adds x 0
                    // to 3 at z 0.
                    int x1 = int.Parse(a[1]), z1 = int.Parse(a[2]), x2 = int.Parse(a[3]), z2 = int.Parse(a[4]);
                    for (int x = Math.Min(x1, x2); x <= Math.Max(x1, x2); x++)
                        for (int z = Math.Min(z1, z2); z <= Math.Max(z1, z2); z++) road.Add((x, z));
                }
                else if (a[0] == "bridge") bridges[(int.Parse(a[1]), int.Parse(a[2]))] = a[4] == "h";
            }
            // A neighbour counts as open if it is road, or a bridge whose axis matches the step:
            // left and right need a horizontal bridge, up and down a vertical one.
            Func<int, int, bool, bool> open = (x, z, horizontal) =>
                road.Contains((x, z)) || (bridges.TryGetValue((x, z), out var h) && h == horizontal);
            // The grid is the road's bounding box plus a ring of ground; road x 0 to 3 at z 0
            // gives x −1 to 4 and z −1 to 1, 18 tiles. A file with no road line makes Min throw on
            // the empty set.
            int minX = road.Min(p => p.Item1) - 1, maxX = road.Max(p => p.Item1) + 1;
            int minZ = road.Min(p => p.Item2) - 1, maxZ = road.Max(p => p.Item2) + 1;
            for (int x = minX; x <= maxX; x++)
                for (int z = minZ; z <= maxZ; z++)
                {
                    // The "Box" tag is how GamePlayManager.reStartGame finds tiles to reset.
                    var tile = Obj("Tile " + x + " " + z, map.transform, x, 0, z, "Box");
                    var info = tile.AddComponent<TileInfo>();
                    info.bRoad = road.Contains((x, z));
                    Spr(tile, info.bRoad ? "road" : "ground");
                    Box(tile, 1, 0.1f, 1);
                    // Ground tiles keep their edge flags at default.
                    if (!info.bRoad) continue;
                    info.bLEFT = open(x - 1, z, true);
                    info.bRIGHT = open(x + 1, z, true);
                    // Up is z + 1 because screen Y is board z.
                    info.bUP = open(x, z + 1, false);
                    info.bDOWN = open(x, z - 1, false);
                }

            // A second pass, in file order, after the grid is done; bridge lines become objects
            // here as well as opening tile edges above.
            foreach (var a in lines.Where(a => a[0] != "road")) Thing(objs.transform, a);
            stages[file] = (map, objs);
            return (map, objs);
        }

        /// <summary>
        /// Case is ignored, so lower-case words in the files match the enum names; an unknown word
        /// throws.
        /// </summary>
        static T Parse<T>(string s) { return (T)Enum.Parse(typeof(T), s, true); }

        /// <summary>
        /// a[1] and a[2] give X and Z; the name doubles as the sprite name, and objects go on layer
        /// 2 unless told otherwise.
        /// </summary>
        static GameObject Put(Transform root, string name, string[] a, string tag, int layer = 2)
        {
            var go = Obj(name, root, float.Parse(a[1]), Up, float.Parse(a[2]), tag);
            go.layer = layer;
            Spr(go, name);
            Box(go, 0.8f, 0.8f, 0.8f);
            return go;
        }

        static void Thing(Transform root, string[] a)
        {
            switch (a[0])
            {
                case "player":
                {
                    // For "player 2 0 red": a redPlayer tagged Player, with a redBody child
                    // holding the animator.
                    var go = Put(root, a[3] + "Player", a, "Player");
                    var pc = go.AddComponent<PlayerController>();
                    pc.playerColor = Parse<PlayerController.PLAYERCOLOR>(a[3]);
                    var body = Obj(a[3] + "Body", go.transform);
                    Spr(body, a[3] + "Body");
                    pc.anim = Anim(body);
                    pc.ghostSlotObj = ghostSlot;
                    break;
                }
                case "ghost":
                {
                    // Ghosts get no tag.
                    var go = Put(root, a[3] + "Ghost", a, null);
                    var ghost = go.AddComponent<GhostMove>();
                    ghost.ghostColor = Parse<GhostMove.GHOSTCOLOR>(a[3]);
                    ghost.ghostRotation = Parse<GhostMove.GHOSTROTATION>(a[4]);
                    Anim(go);
                    break;
                }
                case "finish":
                {
                    var go = Put(root, a[3] + "Finish", a, "Finish");
                    var finish = go.AddComponent<FinishObj>();
                    finish.finishColor = Parse<FinishObj.FINISHCOLOR>(a[3]);
                    finish.direction = Parse<FinishObj.FINISHDIRECTION>(a[4]);
                    // The finish's own renderer, so its sprite can be swapped later.
                    finish.imageObj = go.GetComponent<SpriteRenderer>();
                    break;
                }
                // For items, the name, sprite and tag are all the TAG word.
                case "item": Put(root, a[3], a, a[3]); break;
                case "fail": Put(root, "GameFail", a, "GameFail"); break;
                case "enemy":
                {
                    var go = Put(root, a[3], a, a[3]);
                    Anim(go);
                    // Enemies are scaled by 2; a fifth word "right" makes X −2 and mirrors the
                    // sprite, and any other or missing word keeps 2.
                    go.transform.localScale = new Vector3(a.Length > 4 && a[4] == "right" ? -2 : 2, 2, 2);
                    // Only SphinxEnemy gets a component and message objects.
                    if (a[3] != "SphinxEnemy") break;
                    var sphinx = go.AddComponent<SphinxEnemy>();
                    sphinx.sphinxMessage = Obj("SphinxMessage", go.transform, 0, 1, 1);
                    sphinx.playerMessage = Obj("PlayerMessage", go.transform, 0, 1, 1);
                    // The boxes sit 0.9 up against the messages' 1, so seen from above they lie
                    // behind the messages.
                    sphinx.sphinxMessageBox = Obj("SphinxMessageBox", go.transform, 0, 0.9f, 1);
                    sphinx.playerMessageBox = Obj("PlayerMessageBox", go.transform, 0, 0.9f, 1);
                    foreach (var m in new[] { sphinx.sphinxMessage, sphinx.playerMessage, sphinx.sphinxMessageBox, sphinx.playerMessageBox })
                        Spr(m, m.name);
                    Anim(sphinx.sphinxMessage);
                    Anim(sphinx.playerMessage);
                    break;
                }
                case "switch":
                {
                    var sw = Put(root, a[3] + "Switch", a, "Switch").AddComponent<SwitchObj>();
                    sw.switchColor = Parse<SwitchObj.OBJCOLOR>(a[3]);
                    // Only the exact word "on" turns it on; anything else means off.
                    sw.switchOn = a[4] == "on";
                    sw.switchOnSpr = S("switchOn");
                    sw.switchOffSpr = S("switchOff");
                    break;
                }
                case "bridge":
                {
                    var bridge = Put(root, a[3] + "Bridge", a, "Bridge").AddComponent<BridgeObj>();
                    // Bridges take their colour from SwitchObj.OBJCOLOR, the same colour set
                    // switches use.
                    bridge.bridgeColor = Parse<SwitchObj.OBJCOLOR>(a[3]);
                    // Read the same way as in Stage's first pass, so the tile edges and the object
                    // agree on the axis.
                    bridge.bHorizontal = a[4] == "h";
                    bridge.bridgeOn = a[5] == "on";
                    bridge.bridgeOnSpr = S("bridgeOn");
                    bridge.bridgeOffSpr = S("bridgeOff");
                    break;
                }
                case "stiller":
                {
                    // The stiller stays on layer 0 instead of Put's default 2.
                    var still = Put(root, "Stiller", a, "GhostStiller", 0).AddComponent<GhostStillObj>();
                    still.bStillOn = a[3] == "on";
                    still.stillOnSpr = S("stillOn");
                    still.stillOffSpr = S("stillOff");
                    break;
                }
                // An unknown keyword throws, which stops the whole MapDataPrefab build.
                default: throw new InvalidDataException("unknown stage line: " + string.Join(" ", a));
            }
        }
    }
}
