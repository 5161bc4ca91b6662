/*
 * Plays the ghost and keeper dialogues of the Game scene through QuestSystem and checks the
 * rewards, the quest pointer, the dialogue language and the tutorial's pauses. Dialogue advances
 * one line per dialog call, and TalkToTheEnd calls it one more time than its count. The test that
 * changes LANG restores it afterwards, so other tests keep English.
 */
using System;
using UnityEngine;
using Xunit;

public class QuestTests
{
    static QuestSystem Quest => World.Player.GetComponent<QuestSystem>();

    static void TalkToTheEnd(int lines)
    {
        // The loop includes its upper bound, so TalkToTheEnd(14) makes 15 calls.
        for (int i = 0; i <= lines; i++) Quest.dialog();
    }

    [Fact]
    public void GhostDialogue_GivesTheAxe_StartsTheTutorial_AndPointsToTheKeeper()
    {
        World.Game();
        Host.SetAxis("Vertical", 1);
        // Walking forward for one second brings the player to the ghost, which opens the chat.
        World.Run(1);
        Host.SetAxis("Vertical", 0);
        Assert.True(Quest.isChating);
        Assert.Equal("The Ghost: Get out of here! I live here.", World.Get<UnityEngine.UI.Text>("DialogText").text);
        TalkToTheEnd(14);
        Assert.Equal("Axe", World.Player.GetComponent<InventoryDB>().items[0].name);
        Assert.Equal(0, Time.timeScale);
        Assert.True(World.Find("TutorialPanel").activeSelf);
        Assert.True(Quest.pointer.isShow);
        Assert.Equal(World.Find("LabyrintKeeper"), Quest.pointer.target);
        Assert.True(World.Find("MainUI").activeSelf && !World.Find("DialogUI").activeSelf);
        // A call after the dialogue has ended must not give the axe a second time.
        Quest.dialog();
        Assert.Single(World.Player.GetComponent<InventoryDB>().items);
    }

    [Fact]
    public void KeeperDialogue_PointsToTheStaff_TheStaffPointsBack_AndTheSecondDialoguePaysOnce()
    {
        World.Game();
        World.Stand(World.Find("LabyrintKeeper").transform.position);
        World.Run(0.1f);
        Assert.Equal(1, Quest.idNPC);
        TalkToTheEnd(9);
        Assert.Equal(World.Find("LabyrintStaff"), Quest.pointer.target);
        Quest.StaffTake();
        Assert.Equal(World.Find("LabyrintKeeper"), Quest.pointer.target);
        var stats = World.Player.GetComponent<PlayerStats>();
        TalkToTheEnd(4);
        // The gold and crystal reward is checked in ranges; World.Fresh seeds Random with 7 before
        // each game.
        Assert.InRange(stats.goldValue, 90, 109);
        Assert.InRange(stats.crystalValue, 1, 3);
        var gold = stats.goldValue;
        // A further call after the paying dialogue must leave the gold unchanged.
        Quest.dialog();
        Assert.Equal(gold, stats.goldValue);
    }

    [Fact]
    public void Dialogue_IsEnglishOnEveryPathForAnotherLanguage_AndRussianWhenTheSystemLanguageIs()
    {
        World.Game();
        var text = World.Get<UnityEngine.UI.Text>("DialogText");
        Quest.StartDialog(World.Find("LabyrintKeeper"));
        Assert.Equal("The Keeper: Halt, who goes there?!", text.text);
        Quest.idNPC = 0;
        // Setting idNPC to 0 before finishing switches to the ghost's dialogue, still in English.
        Quest.FinishDialog();
        Assert.Equal("The Ghost: Get out of here! I live here.", text.text);
        var lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        try
        {
            // The game is started again after LANG changes, so the new scene starts with the
            // Russian setting.
            World.Game();
            Quest.idNPC = 0;
            Quest.dialog();
            Assert.Equal("Призрак: Уходи, я здесь живу!", World.Get<UnityEngine.UI.Text>("DialogText").text);
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void Tutorial_StopsTimeWhilePanelsShow_UnlocksTheShopAfterTheFirst_AndEndsAtItsLastStep()
    {
        World.Game();
        var tutorial = World.Get<TutorialSystem>("SystemsCore");
        tutorial.finishTutorial();
        Assert.Equal(0, tutorial.step);
        tutorial.startTutorial();
        Assert.Equal(0, Time.timeScale);
        Assert.False(World.Get<UnityEngine.UI.Button>("ShopButton").interactable);
        tutorial.finishTutorial();
        Assert.True(World.Get<UnityEngine.UI.Button>("ShopButton").interactable);
        Assert.Equal(tutorial.sprites[1], World.Get<UnityEngine.UI.Image>("TutorialPanel").sprite);
        Assert.Equal(0, Time.timeScale);
        tutorial.finishTutorial();
        tutorial.finishTutorial();
        tutorial.finishTutorial();
        // The first finish gives step 1 and three more give step 4, where time resumes and the
        // panel hides.
        Assert.Equal((4, 1f), (tutorial.step, Time.timeScale));
        Assert.False(World.Find("TutorialPanel").activeSelf);
        // A finish past the last step leaves the stored tutorialStep at 4.
        tutorial.finishTutorial();
        Assert.Equal(4, MySingletonClass.Instance.tutorialStep);
    }
}
