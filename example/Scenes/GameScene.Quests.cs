using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Where the forester stands, away from the start.</summary>
        public static readonly Vector3 QuestsAt = new Vector3(30, 0, -30);
        /// <summary>The forester's quests: the PlayerPrefs keys his dialogue and the journal use.</summary>
        public const string ForesterQuest = "Тайна лесника", MurderQuest = "Странное убийство";

        /// <summary>Dialogue and quests: the forester (Questman, instantiatedialog with the dialogue
        /// of src/Dialogue), his note (PaperNotes) and a clue (questar), the map markers and the
        /// arrow that points at them (Miniicon, Miniicons, Rotatio), the journal (QuestControl,
        /// QuestButton, ChooseQuest, QuestPaper, mapa), a named region (Karta) and the map's edge
        /// (CollisionFREE).</summary>
        static partial void Quests()
        {
            var gg = Player.GetComponent<gg_anim>();
            var arrow = Obj("QuestArrow", Player.transform, false).AddComponent<Rotatio>();
            var swordMarker = MapMarker("SwordMarker", ItemsAt, arrow.gameObject);
            var foresterMarker = MapMarker("ForesterMarker", QuestsAt, arrow.gameObject);

            var forester = Obj("Forester");
            forester.transform.position = QuestsAt;
            var man = forester.AddComponent<Questman>();
            man.player = Player;
            man.nadp = Obj("TalkPrompt", Hud, false);
            man.quest = 1;
            man.quests = new bool[5];
            man.questss = new bool[1];
            man.foc = new[] { swordMarker, foresterMarker };
            var talk = forester.AddComponent<instantiatedialog>();
            talk.player = Player;
            talk.ta = Dialogue("dialog_ru.xml");
            talk.taan = Dialogue("dialog_en.xml");
            talk.nod = new[] { 1, 0 };
            talk.maps = new[] { foresterMarker };
            talk.source = forester.AddComponent<AudioSource>();
            talk.clip = Clips("ForesterVoice", 2);

            // The forester's note by the old oak (quest flag 0) and a clue of the murder (flag 1).
            var note = Obj("ForesterNote");
            note.transform.position = QuestsAt + new Vector3(8, 0.5f, 0);
            note.AddComponent<MeshRenderer>();
            var paper = note.AddComponent<PaperNotes>();
            paper.player = Player;
            paper.man = forester;
            paper.lable = Obj("NotePrompt", Hud, false);
            paper.note = Obj("NoteInHand", Player.transform, false);
            paper.paper = Obj("NotePaper", Hud, false);
            paper.papertext = Add<Text>("NoteText", paper.paper.transform);
            paper.value = 2;
            paper.text = "Мой меч остался на поляне к западу.";
            paper.texten = "My sword was left in the glade to the west.";
            var clue = Obj("RiverClue").AddComponent<questar>();
            clue.transform.position = QuestsAt + new Vector3(0, 0.5f, 8);
            clue.man = forester;
            clue.player = Player;
            clue.obj = clue.scripted = true;
            clue.num = 1;
            clue.text = Obj("CluePrompt", Hud, false);
            clue.questname = MurderQuest;
            clue.stage = 1;
            clue.range = 2;

            Journal(gg.menu2.transform);

            var name = Area("ForestRegion", QuestsAt + new Vector3(0, 1, -20), new Vector3(10, 4, 10)).AddComponent<Karta>();
            name.Name = "Старый лес";
            name.Namee = "Old forest";
            name.space = name.spacee = 2;
            name.player = Player;
            name.Color1 = 0.2f; name.Color2 = 0.8f; name.Color3 = 0.2f;

            Area("MapEdge", QuestsAt + new Vector3(0, 1, -40), new Vector3(40, 4, 4)).AddComponent<CollisionFREE>();
        }

        static GameObject Area(string name, Vector3 at, Vector3 size)
        {
            var zone = Obj(name);
            zone.transform.position = at;
            var box = zone.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = size;
            return zone;
        }

        /// <summary>A quest's map marker, hidden until the quest leads there: a sprite high above
        /// the place, seen by the map camera.</summary>
        static GameObject MapMarker(string name, Vector3 at, GameObject arrow)
        {
            var marker = Obj(name, null, false);
            marker.transform.position = at;
            marker.AddComponent<SpriteRenderer>();
            var icon = marker.AddComponent<Miniicon>();
            icon.focuser = arrow;
            icon.active = true;
            var height = marker.AddComponent<Miniicons>();
            height.high = 30;
            height.scale = 5;
            return marker;
        }

        /// <summary>The journal page under the player's Quests menu: child 0 the paper, 1 and 2 the
        /// texts, 3 the Choose button, 4 the scroll whose list holds the quest button template,
        /// 5 the map.</summary>
        static void Journal(Transform menu)
        {
            var page = Obj("Journal", menu);
            var sheet = Add<Image>("JournalPaper", page.transform);
            sheet.fillAmount = 0;
            sheet.gameObject.AddComponent<QuestPaper>();
            var control = page.AddComponent<QuestControl>();
            control.text = new[] { Add<Text>("QuestHistory", page.transform), Add<Text>("QuestHistoryShadow", page.transform) };
            var choose = Add<Button>("ChooseQuest", page.transform).gameObject;
            choose.AddComponent<Image>();
            choose.AddComponent<ChooseQuest>().control = page;
            choose.GetComponent<ChooseQuest>().col = new[] { Color.yellow, Color.white };
            var list = Obj("QuestList", Obj("QuestScroll", page.transform).transform);
            var template = Add<Button>("QuestButton", list.transform, false).gameObject;
            template.AddComponent<Image>();
            template.AddComponent<QuestButton>();
            Add<Text>("QuestNameShadow", Add<Text>("QuestName", template.transform).transform);
            control.buttons = template;
            control.but = template.transform;
            control.col = Color.yellow;
            var map = Add<SpriteRenderer>("JournalMap", page.transform);
            map.enabled = false;
            map.gameObject.AddComponent<mapa>();

            control.names = new[] { ForesterQuest, MurderQuest };
            control.namesan = new[] { "The forester's secret", "A strange murder" };
            control.descriptions = new[] { "Лесник потерял меч в лесу.", "У реки нашли убитого." };
            control.descriptionsan = new[] { "The forester lost his sword in the forest.", "A man was found killed by the river." };
            control.size = new[] { 40, 40 };
            control.finishvalue = new[] { 3, 8 };
            control.quest = new[] { ForesterQuest, ForesterQuest, MurderQuest };
            control.stages = new[] { 1, 2, 1 };
            control.detaildescriptions = new[] { "Найди меч и записку лесника.", "Вернись к леснику.", "Осмотри берег реки." };
            control.detaildescriptionsan = new[] { "Find the forester's sword and note.", "Go back to the forester.", "Search the river bank." };
        }

        /// <summary>A dialogue of src/Dialogue, shipped in the game's assembly.</summary>
        static TextAsset Dialogue(string file)
        {
            using var reader = new StreamReader(typeof(dialog).Assembly.GetManifestResourceStream(file));
            return new TextAsset(reader.ReadToEnd());
        }
    }
}
