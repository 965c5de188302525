/*
 * Drives the forester's dialogue and quest flow by walking gg to spots offset from
 * GameScene.QuestsAt, pressing Podbor, and reading what GUI.Drawn holds. Answers are clicked by
 * their exact caption, and two frames are stepped after each click before anything is checked.
 * Quest progress is read back from PlayerPrefs keys: the quest constants, "q0", "q1" and
 * "CurrentQuest". The tests also check gg.Exp, played voice clips, marker objects and the focus of
 * the QuestArrow Rotatio. Each test starts with its own Begin call, and the English test passes
 * "Eng" to it.
 */
using System.Linq;
using Example.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 11: dialogue and quests.</summary>
    public class QuestTests : InGame
    {
        /// <summary>
        /// One unit along x from QuestsAt. Talk and the first test stand here, where TalkPrompt is
        /// expected to be active before Podbor opens the dialogue.
        /// </summary>
        static readonly Vector3 ByForester = GameScene.QuestsAt + new Vector3(1, 0, 0);
        /// <summary>
        /// These names serve both as PlayerPrefs keys and as the captions the journal's quest
        /// buttons are expected to show.
        /// </summary>
        const string Forester = GameScene.ForesterQuest, Murder = GameScene.MurderQuest;

        /// <summary>
        /// Matches any drawn element whose text is exactly equal to the argument, so a line with
        /// changed spacing or in the other language does not count.
        /// </summary>
        static bool Shows(string text) => GUI.Drawn.Any(d => d.text == text);
        /// <summary>
        /// Captions of the drawn elements of kind "Button", in draw order. The tests compare whole
        /// arrays, so both the order and the count of offered answers matter.
        /// </summary>
        static string[] Answers => GUI.Drawn.Where(d => d.kind == "Button").Select(d => d.text).ToArray();

        static void Answer(string text)
        {
            GUI.Click(text);
            // Without these two frames the dialogue would not yet have reacted to the click, and
            // the next assert would read the previous screen.
            EngineHost.Frames(2);
        }

        static void Talk(gg_anim gg)
        {
            GoTo(gg, ByForester);
            Press("Podbor");
        }

        [Fact]
        public void ForesterGivesHisQuestInTheDialogue()
        {
            var gg = Begin();
            GoTo(gg, ByForester);
            Assert.True(EngineHost.Get("TalkPrompt").activeSelf);
            Press("Podbor");
            Assert.True(Shows("Здравствуй, путник. Мой меч пропал в лесу."));
            Assert.Equal(new[] { "Я найду твой меч.", "Что слышно в лесу?", "Прощай." }, Answers);

            Answer("Я найду твой меч.");
            // Accepting sets the forester key to 1 and gives 10 exp. Finishing the quest later
            // brings Exp to 60, so ending it is worth 50.
            Assert.Equal(1, PlayerPrefs.GetInt(Forester));
            Assert.Equal(10, gg.Exp);
            Assert.Equal("ForesterVoice0", Get<AudioSource>("Forester").Played.Single().name);
            Assert.True(Shows("Ищи у старого дуба, там моя записка."));
            Answer("Хорошо.");
            // The dialogue is closed only when nothing at all is drawn. After that, SwordMarker
            // must be active and be the arrow's focus.
            Assert.Empty(GUI.Drawn);
            Assert.True(EngineHost.Get("SwordMarker").activeSelf);
            Assert.Equal("SwordMarker", Get<Rotatio>("QuestArrow").focus.name);
        }

        [Fact]
        public void AnswersFollowTheQuestValues()
        {
            var gg = Begin();
            Talk(gg);
            Answer("Что слышно в лесу?");
            // Once the river talk has been heard, its answer is no longer offered. After the
            // forester quest is accepted, "Я ещё ищу." takes the place of its offer.
            Answer("Я разберусь.");
            Press("Podbor");
            Assert.Equal(new[] { "Я найду твой меч.", "Прощай." }, Answers);
            Answer("Я найду твой меч.");
            Answer("Хорошо.");
            Press("Podbor");
            Assert.Equal(new[] { "Я ещё ищу.", "Прощай." }, Answers);
        }

        [Fact]
        public void NoteAndSwordLeadBackToTheForesterWhoEndsTheQuestAndResumesThere()
        {
            var gg = Begin();
            Talk(gg);
            Answer("Я найду твой меч.");
            Answer("Хорошо.");
            // The note lies seven units along x from QuestsAt. Picking it up writes q0 = 1 and
            // fills NoteText.
            GoTo(gg, GameScene.QuestsAt + new Vector3(7, 0, 0));
            Press("Podbor");
            Assert.Equal(1, PlayerPrefs.GetInt("q0"));
            Assert.Equal("Мой меч остался на поляне к западу.", Get<Text>("NoteText").text);
            GoTo(gg, GameScene.ItemsAt + new Vector3(-1.2f, 0, 0));
            Press("Podbor");
            // The sword pickup is given 1.5 s to complete, after which the arrow retargets from
            // SwordMarker to ForesterMarker.
            EngineHost.Seconds(1.5f);
            Assert.False(EngineHost.Get("SwordMarker").activeSelf);
            Assert.True(EngineHost.Get("ForesterMarker").activeSelf);
            Assert.Equal("ForesterMarker", Get<Rotatio>("QuestArrow").focus.name);

            Talk(gg);
            // Opening the talk alone, with note and sword both found, moves the key to 2 and hides
            // ForesterMarker. The answer then moves it to 3.
            Assert.Equal(2, PlayerPrefs.GetInt(Forester));
            Assert.True(Shows("Ты нашёл мой меч и мою записку! Спасибо."));
            Assert.False(EngineHost.Get("ForesterMarker").activeSelf);
            Answer("Рад помочь.");
            Assert.Equal(3, PlayerPrefs.GetInt(Forester));
            Assert.Equal(60, gg.Exp);
            Assert.Equal("ForesterVoice1", Get<AudioSource>("Forester").Played.Last().name);
            Assert.Empty(GUI.Drawn);
            // At value 3, talking again repeats the thanks and offers only the farewell.
            Press("Podbor");
            Assert.True(Shows("Ты нашёл мой меч и мою записку! Спасибо."));
            Assert.Equal(new[] { "Прощай." }, Answers);
        }

        [Fact]
        public void ClueCountsOnlyOnceItsQuestIsGiven()
        {
            var gg = Begin();
            var clue = GameScene.QuestsAt + new Vector3(0, 0, 7);
            GoTo(gg, clue);
            Press("Podbor");
            // Before the murder quest is given, picking up the clue writes no q1 key at all.
            // HasKey is used because GetInt would read 0 either way.
            Assert.False(PlayerPrefs.HasKey("q1"));
            Talk(gg);
            Answer("Что слышно в лесу?");
            Answer("Я разберусь.");
            GoTo(gg, clue);
            Assert.True(EngineHost.Get("CluePrompt").activeSelf);
            Press("Podbor");
            Assert.Equal(1, PlayerPrefs.GetInt("q1"));
            // Index 1 of the forester's Questman quests array is expected to follow the q1 key.
            Assert.True(Get<Questman>("Forester").quests[1]);
        }

        [Fact]
        public void JournalListsTheGivenQuestsAndKeepsTheChosenOne()
        {
            var gg = Begin();
            Talk(gg);
            Answer("Я найду твой меч.");
            Answer("Хорошо.");
            Press("Podbor");
            Answer("Что слышно в лесу?");
            Answer("Я разберусь.");

            Press("Quests");
            // 0.2 s is enough for JournalPaper's fill to reach exactly 1 and for the map to be
            // enabled.
            EngineHost.Seconds(0.2f);
            Assert.Equal(1f, Get<Image>("JournalPaper").fillAmount);
            Assert.True(Get<SpriteRenderer>("JournalMap").enabled);
            // Skip(1) leaves out the first QuestButton under QuestList. The rest must appear in
            // the order forester, then murder.
            var buttons = EngineHost.Get("QuestList").GetComponentsInChildren<QuestButton>().Skip(1).ToArray();
            Assert.Equal(new[] { Forester, Murder }, buttons.Select(b => b.transform.GetChild(0).GetComponent<Text>().text));
            buttons[1].GetComponent<Button>().onClick.Invoke();
            // The history text is expected to hold the quest text and its task separated by three
            // newlines.
            Assert.Equal("У реки нашли убитого.\n\n\nОсмотри берег реки.", Get<Text>("QuestHistory").text);
            Get<Button>("ChooseQuest").onClick.Invoke();
            // Choosing stores the picked button's index, 1, in CurrentQuest. Two frames later
            // QuestArrow is inactive.
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentQuest"));
            EngineHost.Frames(2);
            Assert.False(EngineHost.Get("QuestArrow").activeSelf);

            Press("Quests");
            // The journal is closed and reopened, and the buttons are fetched again. The chosen
            // quest must then be yellow and the other white.
            Press("Quests");
            buttons = EngineHost.Get("QuestList").GetComponentsInChildren<QuestButton>().Skip(1).ToArray();
            Assert.Equal(new[] { Color.white, Color.yellow }, buttons.Select(b => b.GetComponent<Image>().color));
        }

        [Fact]
        public void EnglishDialogueAndRegionNameWhenEnglishIsChosen()
        {
            var gg = Begin("Eng");
            Talk(gg);
            Assert.True(Shows("Greetings, traveller. My sword was lost in the forest."));
            Answer("I will find your sword.");
            Assert.Equal(1, PlayerPrefs.GetInt(Forester));
            Answer("All right.");
            GoTo(gg, GameScene.QuestsAt + new Vector3(0, 0, -20));
            // The region name carries two leading spaces in both languages.
            Assert.Equal("  Old forest", gg.zona.text);
        }

        [Fact]
        public void RegionNameAndTheMapEdgePrompt()
        {
            var gg = Begin();
            GoTo(gg, GameScene.QuestsAt + new Vector3(0, 0, -20));
            Assert.Equal("  Старый лес", gg.zona.text);
            Assert.Equal("  Старый лес", gg.zona2.text);
            // Forty units back along z from QuestsAt brings up the edge prompt. Clicking "Выйти."
            // and stepping two frames must leave nothing drawn.
            GoTo(gg, GameScene.QuestsAt + new Vector3(0, 0, -40));
            Assert.True(Shows("Остальная часть недоступна в этой версии,\nдля дальнейшей игры вам необходимо\nприобрести платную версию."));
            GUI.Click("Выйти.");
            EngineHost.Frames(2);
            Assert.Empty(GUI.Drawn);
        }
    }
}
