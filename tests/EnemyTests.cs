/*
 * Sets up meetings between the player and the enemies, or between enemies, by moving them with
 * transform positions or NavMeshAgent.Warp and by pressing inputs. It then waits with
 * EngineHost.Until for the state their scripts should reach, and each Until is asserted, so a
 * condition not met within its limit fails the test. The checks read the enemies' own fields:
 * vragi, target, HP, Exp gained, the eyes' counters and the animator states tested through In.
 * Begin also waits for the intro's CutScene to disable itself; tests that start with EnterGame
 * alone set up enemies against each other instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 7: the bandit, the knight, the archer and the bear, through their AI scripts and
    /// sight triggers as the game scene joins them.</summary>
    public class EnemyTests : Play
    {
        /// <summary>A new game past its intro, when the player has the controls.</summary>
        static gg_anim Begin()
        {
            var gg = EnterGame();
            // Until must return true within 3000, so an intro that never ends fails here rather
            // than in a later check.
            Assert.True(EngineHost.Until(() => !gg.Cam.GetComponent<CutScene>().enabled, 3000));
            return gg;
        }

        /// <summary>
        /// Only animator layer 0 is checked.
        /// </summary>
        static bool In(Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);

        [Fact]
        public void BanditPatrolsThenChasesBlocksAndAttacksThePlayer()
        {
            var gg = Begin();
            var bandit = Get<II_BANDIT>("Bandit");
            // The starting patrol index is kept so the next Until can wait for puti to move on.
            int from = bandit.puti;
            Assert.True(EngineHost.Until(() => bandit.puti != from, 500));
            // The active patrol marker follows puti: the new one is on and the one just left is
            // off.
            Assert.True(bandit.pat[bandit.puti].activeSelf);
            Assert.False(bandit.pat[from].activeSelf);
            Assert.True(In(bandit.animator, "Walk"));

            // Eight in front of the bandit is inside its sight, so vragi must leave -1 for 0
            // within 5.
            gg.transform.position = Ahead(bandit, 8);
            Assert.True(EngineHost.Until(() => bandit.vragi == 0, 5));
            // The chase ends within 1 of the player; two more frames let the bandit draw sword and
            // shield and set Defend.
            Assert.True(EngineHost.Until(() => Vector3.Distance(bandit.transform.position, gg.transform.position) <= 1, 250));
            EngineHost.Frames(2);
            Assert.True(bandit.sword.activeSelf && bandit.shield.activeSelf);
            Assert.True(bandit.animator.GetBool("Defend"));

            // A blow on the guard costs the shield and the stamina, not health; then its axe strikes back.
            Udar(gg, bandit.gameObject, 0.9f);
            // Numbers for the guarded blow: HP stays 1, Vinos drops to 0.95 and kolshit to 2.8,
            // while the player is still at 1.
            Assert.Equal(1f, bandit.HP);
            Assert.Equal(0.95f, bandit.Vinos, 3);
            Assert.Equal(2.8f, bandit.kolshit, 3);
            Assert.Equal(1f, gg.HP);
            Assert.True(EngineHost.Until(() => In(bandit.animator, "Attack"), 200));
            Assert.True(EngineHost.Until(() => gg.HP < 1, 50));
            // The bandit's strike takes 0.12, leaving the player's HP at 0.88.
            Assert.Equal(0.88f, gg.HP, 3);
        }

        [Theory]
        [InlineData(12, false, 20, 12)]
        [InlineData(23, false, 12, 6)]
        [InlineData(12, true, 8, 3)]
        public void BanditSeesAsFarAsTheEyeOfTheHourAndStance(int hour, bool crouched, float unseen, float seen)
        {
            var gg = Begin();
            var bandit = Get<II_BANDIT>("Bandit");
            // The hour is set, and the crouch tapped, before the 0.5 s wait, so both are in
            // effect; prisel reads 1 only when crouched.
            Get<Changehoursofday>("Sun").currentTime = hour / 24f;
            if (crouched) Input.Tap("Crouch");
            EngineHost.Seconds(0.5f);
            Assert.Equal(crouched ? 1 : 0, gg.prisel);

            // Each row gives a distance still out of sight and a nearer one in sight: 20 and 12 at
            // noon standing, 12 and 6 at 23 h, 8 and 3 crouched at noon; vragi must go from -1 to
            // 0 between them.
            gg.transform.position = Ahead(bandit, unseen);
            EngineHost.Frames(5);
            Assert.Equal(-1, bandit.vragi);
            gg.transform.position = Ahead(bandit, seen);
            EngineHost.Frames(5);
            Assert.Equal(0, bandit.vragi);
        }

        [Fact]
        public void BlowsWithinReachWoundTheArcherAndKillTheBanditIntoItsRagdoll()
        {
            var gg = Begin();
            var archer = Get<II_LUCHNIK>("Archer");
            int exp = gg.Exp;
            // Three behind the archer, Udar with 2 changes neither HP nor Exp; with 0.9 it takes
            // 0.015 HP and gives 6 Exp.
            gg.transform.position = archer.transform.position - archer.transform.forward * 3;
            Udar(gg, archer.gameObject, 2);
            Assert.Equal(1f, archer.HP);
            Assert.Equal(exp, gg.Exp);
            Udar(gg, archer.gameObject, 0.9f);
            Assert.Equal(0.985f, archer.HP, 3);
            Assert.Equal(exp + 6, gg.Exp);

            // Unaware, the bandit does not raise its shield.
            var bandit = Get<II_BANDIT>("Bandit");
            // HP 0.01 lets the single blow kill, and Ahead with -3 puts the player behind the
            // bandit.
            bandit.HP = 0.01f;
            gg.transform.position = Ahead(bandit, -3);
            Udar(gg, bandit.gameObject, 0.9f);
            // On death mertv takes the bandit's own id; the kill adds 2 more Exp, 8 in all since
            // exp was read.
            Assert.Equal(bandit.id, bandit.mertv);
            Assert.Equal(exp + 8, gg.Exp);
            // The ragdoll checks: animator and CharacterController off, tag set to Untagged, the
            // first child's Rigidbody and the sword's no longer kinematic, the sword unparented,
            // krest shown and UI hidden.
            Assert.False(bandit.animator.enabled);
            Assert.False(bandit.GetComponent<CharacterController>().enabled);
            Assert.Equal("Untagged", bandit.tag);
            Assert.False(bandit.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic);
            Assert.Null(bandit.sword.transform.parent);
            Assert.False(bandit.sword.GetComponent<Rigidbody>().isKinematic);
            Assert.True(bandit.krest.activeSelf);
            Assert.False(bandit.UI.activeSelf);
        }

        [Fact]
        public void CrouchedPlayerTakesDownAnUnawareBanditFromBehind()
        {
            var gg = Begin();
            var bandit = Get<II_BANDIT>("Bandit");
            int exp = gg.Exp;
            Input.Tap("Crouch");
            EngineHost.Frames(3);
            // Crouched and 1.5 behind the bandit, the player must see UdarPrompt0 turn red.
            gg.transform.position = Ahead(bandit, -1.5f);
            EngineHost.Frames(2);
            Assert.Equal(Color.red, Get<Image>("UdarPrompt0").color);

            Input.Tap("Udar");
            EngineHost.Frames(2);
            // The takedown plays Stealth and turns gg.cc off; after 4.6 s the bandit is dead, 20
            // Exp are added, gg.cc is enabled again and vragi is back to -1.
            Assert.True(In(bandit.animator, "Stealth"));
            Assert.False(gg.cc.enabled);
            EngineHost.Seconds(4.6f);
            Assert.Equal(bandit.id, bandit.mertv);
            Assert.Equal(exp + 20, gg.Exp);
            Assert.True(gg.cc.enabled);
            Assert.Equal(-1, bandit.vragi);
        }

        [Theory]
        [InlineData("Rus", "  Проходи, путник.")]
        [InlineData("Eng", " Move along, traveller.")]
        public void KnightGuardsAnswersInTheChosenLanguageAndTurnsOnTheStriker(string language, string answer)
        {
            // The language is pressed before Begin, so it is chosen before the game is entered.
            Press(language);
            EngineHost.Seconds(0.5f);
            var gg = Begin();
            var knight = Get<II_RICAR>("Knight");
            Assert.True(knight.vto);
            // At 1.5 in front of the knight Soobschenie shows, and tapping Podbor opens Otvet.
            gg.transform.position = knight.transform.position + knight.transform.forward * 1.5f;
            EngineHost.Frames(3);
            Assert.True(gg.Soobschenie.activeSelf);
            Input.Tap("Podbor");
            EngineHost.Frames(2);
            Assert.True(knight.Otvet.activeSelf);
            // Exact match, leading spaces included: two before the Rus answer, one before the Eng
            // one.
            Assert.Equal(answer, knight.otvets.text);
            // Talking leaves vragi at -1; only the blow below, which takes 0.01 HP, sets it to 0
            // with the player as target.
            Assert.Equal(-1, knight.vragi);

            Udar(gg, knight.gameObject, 0.9f);
            Assert.Equal(0.99f, knight.HP, 3);
            Assert.Equal(0, knight.vragi);
            Assert.Equal(gg.gameObject, knight.target);
            Assert.True(EngineHost.Until(() => In(knight.animator, "Attack"), 100));
        }

        [Fact]
        public void KnightAndBanditFightOnSightAtNight()
        {
            EnterGame();
            var knight = Get<II_RICAR>("Knight");
            var bandit = Get<II_BANDIT>("Bandit");
            Get<Changehoursofday>("Sun").currentTime = 23 / 24f;
            EngineHost.Seconds(0.5f);
            // At 23 h the bandit is warped 6 in front of the knight and turned to face it.
            bandit.GetComponent<NavMeshAgent>().Warp(knight.transform.position + knight.transform.forward * 6);
            bandit.transform.rotation = Quaternion.LookRotation(-knight.transform.forward);
            // Both must reach vragi 1 and name each other, as knight.target and bandit.knight,
            // before the knight attacks from within 1.3.
            Assert.True(EngineHost.Until(() => knight.vragi == 1 && bandit.vragi == 1, 50));
            Assert.Equal(bandit.gameObject, knight.target);
            Assert.Equal(knight.gameObject, bandit.knight);
            Assert.True(EngineHost.Until(() => In(knight.animator, "Attack"), 200));
            Assert.True(Vector3.Distance(knight.transform.position, bandit.transform.position) < 1.3f);
        }

        [Fact]
        public void ArcherShootsPooledArrowsThatWoundThePlayerAndStickOneAReload()
        {
            var gg = Begin();
            var archer = Get<II_LUCHNIK>("Archer");
            // From 12 ahead the archer shoots; Single also requires that exactly one pooled arrow
            // is active at that point.
            gg.transform.position = archer.transform.position + archer.transform.forward * 12;
            Assert.True(EngineHost.Until(() => archer.Arrovv.Any(a => a.activeSelf), 50));
            var arrow = archer.Arrovv.Single(a => a.activeSelf);
            // Once its tag turns Leviy the arrow must be kinematic and hang under a child of the
            // player, hence parent.parent.
            Assert.True(EngineHost.Until(() => arrow.tag == "Leviy", 50));
            Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(gg.transform, arrow.transform.parent.parent);
            // Each arrow takes 0.05: 1 to 0.95, then 0.9 after the second.
            Assert.Equal(0.95f, gg.HP, 3);
            // After its reload, the next arrow.
            Assert.True(EngineHost.Until(() => archer.Arrovv.Count(a => a.activeSelf) == 2, 150));
            Assert.True(EngineHost.Until(() => gg.HP < 0.949f, 50));
            Assert.Equal(0.9f, gg.HP, 3);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ArcherRunsToWhereItLostTheCrouchingPlayer(bool offPost)
        {
            var gg = Begin();
            var archer = Get<II_LUCHNIK>("Archer");
            // On its post it stands guard; off it, it walks back to it.
            if (offPost) archer.GetComponent<NavMeshAgent>().Warp(archer.transform.position - archer.transform.forward * 3);
            // The spot is taken after any warp, so it is 12 ahead of wherever the archer now
            // stands.
            Vector3 spot = archer.transform.position + archer.transform.forward * 12;
            gg.transform.position = spot;
            Assert.True(EngineHost.Until(() => archer.vragi == 0, 50));
            EngineHost.Seconds(0.5f);
            // Crouched at 12, the player is past the crouch eye: the archer runs to search where it stands.
            Input.Tap("Crouch");
            Assert.True(EngineHost.Until(() => archer.bejit, 10));
            // After the crouch, bejit must be set within 10 and the archer must come within 11 of
            // the spot, at least 1 closer than its start at 12.
            Assert.True(EngineHost.Until(() => Vector3.Distance(archer.transform.position, spot) < 11, 200));
        }

        [Fact]
        public void KnightStrikesAnArcherThatHasNotSeenIt()
        {
            var gg = EnterGame();
            EngineHost.Seconds(0.5f);
            var knight = Get<II_RICAR>("Knight");
            var archer = Get<II_LUCHNIK>("Archer");
            Vector3 post = knight.transform.position + knight.transform.forward * 6;
            // Moving pat[0] along with the warp keeps the archer on its post, so it stands guard
            // there.
            archer.pat[0].transform.position = post;
            archer.GetComponent<NavMeshAgent>().Warp(post);
            // Facing the way the knight faces, the archer stands 6 in front of the knight with its
            // back to it.
            archer.transform.rotation = Quaternion.LookRotation(knight.transform.forward);
            // The player stands beside it, 10 away, out of both sights.
            gg.transform.position = post + archer.transform.right * 10;
            // The knight must wound the archer within 300; zan2 must be set and archer.knight stay
            // null.
            Assert.True(EngineHost.Until(() => archer.HP < 1, 300));
            Assert.True(archer.zan2);
            Assert.Null(archer.knight);
            // Ten more frames must add nothing to EngineHost.Errors.
            EngineHost.Frames(10);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void KnightSearchesWhereALivingArcherSlippedOutOfItsSight()
        {
            EnterGame();
            EngineHost.Seconds(0.5f);
            var knight = Get<II_RICAR>("Knight");
            var archer = Get<II_LUCHNIK>("Archer");
            Vector3 start = knight.transform.position, post = start + knight.transform.forward * 12;
            archer.pat[0].transform.position = post;
            archer.GetComponent<NavMeshAgent>().Warp(post);
            archer.transform.rotation = Quaternion.LookRotation(-knight.transform.forward);
            // Facing the knight from 12 ahead, the archer sets the knight's vragi to 1; the knight
            // moves more than 2 from its start, with bejit still false.
            Assert.True(EngineHost.Until(() => knight.vragi == 1 && Vector3.Distance(knight.transform.position, start) > 2, 200));
            Assert.False(knight.bejit);

            // Twelve to the knight's right of the post puts the living archer out of the knight's
            // sight; bejit must follow within 20.
            Vector3 aside = post + knight.transform.right * 12;
            archer.pat[0].transform.position = aside;
            archer.GetComponent<NavMeshAgent>().Warp(aside);
            Assert.True(EngineHost.Until(() => knight.bejit, 20));
        }

        [Fact]
        public void ArcherShootsAKnightAndTheArrowSticksInIt()
        {
            EnterGame();
            EngineHost.Seconds(0.5f);
            var knight = Get<II_RICAR>("Knight");
            var archer = Get<II_LUCHNIK>("Archer");
            Vector3 post = knight.transform.position + knight.transform.forward * 12;
            archer.pat[0].transform.position = post;
            archer.GetComponent<NavMeshAgent>().Warp(post);
            archer.transform.rotation = Quaternion.LookRotation(-knight.transform.forward);
            Assert.True(EngineHost.Until(() => archer.Arrovv.Any(a => a.activeSelf), 50));
            var arrow = archer.Arrovv.Single(a => a.activeSelf);
            Assert.True(EngineHost.Until(() => arrow.tag == "Leviy", 50));
            // Unlike an arrow stuck in the player, this one hangs directly under the knight's
            // transform.
            Assert.Equal(knight.transform, arrow.transform.parent);
            Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);
            // The archer's vragi reads 1 with the knight as foe, where the player gave 0 above.
            Assert.Equal(1, archer.vragi);
        }

        [Fact]
        public void BanditRunsToHelpAnAllyInItsZone()
        {
            var gg = EnterGame();
            var bandit = Get<II_BANDIT>("Bandit");
            var archer = Get<II_LUCHNIK>("Archer");
            // Six along x from the bandit; after 3 frames the archer is in ostalniye while the
            // bandit's vragi stays -1.
            Vector3 post = bandit.transform.position + new Vector3(6, 0, 0);
            archer.pat[0].transform.position = post;
            archer.GetComponent<NavMeshAgent>().Warp(post);
            EngineHost.Frames(3);
            Assert.Contains(archer.gameObject, bandit.ostalniye);
            Assert.Equal(-1, bandit.vragi);

            // Eighteen ahead of the archer is in its sight; the bandit must then take the archer
            // as target, with its NavMeshAgent enabled.
            gg.transform.position = post + archer.transform.forward * 18;
            Assert.True(EngineHost.Until(() => archer.vragi == 0, 10));
            Assert.True(EngineHost.Until(() => bandit.target == archer.gameObject, 10));
            Assert.True(bandit.GetComponent<NavMeshAgent>().enabled);
        }

        [Fact]
        public void BearShowsItsNickAndFullBarAndItsEyesFindThePlayer()
        {
            var gg = Begin();
            var bear = Get<II_Bear>("Bear");
            // Before any fight the bear shows its nick, with the HP bar hidden and full at 1.
            Assert.True(bear.UINICK.activeSelf);
            Assert.False(bear.UIhp.activeSelf);
            Assert.Equal(1f, bear.UIHP.fillAmount);
            // Five in front of the bear, BearEyes count the player in gons and stay enabled.
            gg.transform.position = bear.transform.position + bear.transform.forward * 5;
            EngineHost.Frames(3);
            var eyes = Get<Glaza_vseh>("BearEyes");
            Assert.Equal(1, eyes.gons);
            Assert.True(eyes.enabled);
        }

        /// <summary>The bandit walks into the bear's eyes, which watch for the player alone.</summary>
        [Fact]
        public void BearEyesWatchingForThePlayerIgnoreABandit()
        {
            Begin();
            var bear = Get<II_Bear>("Bear");
            var bandit = Get<II_BANDIT>("Bandit");
            bandit.GetComponent<NavMeshAgent>().Warp(bear.transform.position + bear.transform.forward * 5);
            EngineHost.Frames(3);
            var eyes = Get<Glaza_vseh>("BearEyes");
            // gons stays 0 and kn empty, so the bandit is not counted.
            Assert.Equal(0, eyes.gons);
            Assert.Empty(eyes.kn);
        }

        /// <summary>The bandit walks into the knight's eyes, then the archer behind it.</summary>
        static void BanditThenArcherBeforeTheKnight(II_RICAR knight, II_BANDIT bandit, II_LUCHNIK archer)
        {
            // Two frames between the warps let the bandit enter first; the archer comes in behind
            // it at 10.
            bandit.GetComponent<NavMeshAgent>().Warp(knight.transform.position + knight.transform.forward * 6);
            EngineHost.Frames(2);
            archer.GetComponent<NavMeshAgent>().Warp(knight.transform.position + knight.transform.forward * 10);
        }

        /// <summary>The bandit enters the knight's eyes, then the archer; the eyes follow the one still in sight.</summary>
        [Fact]
        public void KnightEyesTurnToTheArcherWhenTheFirstBanditLeaves()
        {
            Begin();
            var knight = Get<II_RICAR>("Knight");
            var bandit = Get<II_BANDIT>("Bandit");
            var archer = Get<II_LUCHNIK>("Archer");
            BanditThenArcherBeforeTheKnight(knight, bandit, archer);
            EngineHost.Frames(2);
            // Warped back to its first patrol point, the bandit leaves the eyes, and their bandit
            // field must move to the archer.
            bandit.GetComponent<NavMeshAgent>().Warp(bandit.pat[0].transform.position);
            EngineHost.Frames(2);
            Assert.Equal(archer.gameObject, knight.cube3.GetComponent<glazaRicarya_dlyadr>().bandit);
        }

        /// <summary>The bandit enters the knight's eyes, then the archer, who is killed: the knight fights the bandit on.</summary>
        [Fact]
        public void KnightFightsTheBanditOnWhenAnArcherBesideIsKilled()
        {
            var gg = Begin();
            var knight = Get<II_RICAR>("Knight");
            var bandit = Get<II_BANDIT>("Bandit");
            var archer = Get<II_LUCHNIK>("Archer");
            BanditThenArcherBeforeTheKnight(knight, bandit, archer);
            Assert.True(EngineHost.Until(() => knight.vragi == 1, 50));
            archer.HP = 0.01f;
            // Killing the archer leaves gons at 1 for the bandit still in sight, and vragi and
            // target stay on the bandit.
            Udar(gg, archer.gameObject, 0.9f);
            Assert.Equal(archer.id, archer.mertv);
            Assert.Equal(1, knight.cube3.GetComponent<glazaRicarya_dlyadr>().gons);
            Assert.Equal(1, knight.vragi);
            Assert.Equal(bandit.gameObject, knight.target);
        }
    }
}
