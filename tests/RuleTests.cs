/*
 * Each fact checks rules or refusals that JobTests depend on, mostly by loading a save with
 * ContinueAt, acting once, and asserting what must not happen as well as what must.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on, each once.</summary>
public class RuleTests : Play
{
    [Fact]
    public void DoorCheckRefusesWithoutTheKeySaysNothingAtTheLockedAtticAndOpensWithNoKey()
    {
        // Neither an empty inventory nor the lighter alone holds the key, so E plays the locked
        // sound and 225 frames later she is still at 13.2.
        foreach (var held in new[] { new string[0], new[] { "Lighter" } })
        {
            ContinueAt(13.2f, held);
            // Clearing Screen leaves Saw only the lines written after this save loaded.
            Screen.GetStringBuilder().Clear();
            E();
            Assert.True(Saw("sound SFXCh: doorLockedClip"));
            Wait(4.5f);
            Assert.Equal(13.2f, X);
        }

        // The attic door at 33 stays shut, silently, until dialogue index 7 is marked picked; then
        // it opens without a key, to x 61.
        ContinueAt(33, new[] { "Lighter" });
        Screen.GetStringBuilder().Clear();
        E();
        Wait(4.5f);
        Assert.False(Saw("doorLockedClip"));
        Assert.Equal(33, X);

        ContinueAt(33, new[] { "Lighter" }, 7);
        E();
        Wait(2.1f);
        Assert.Equal(61, X);
    }

    [Fact]
    public void ShiftDoesNothingWithoutTheLighterNorDuringTheAtticScene()
    {
        Click("NewGame");
        Press(KeyCode.LeftShift);
        Assert.False(Shown("LighterFlame"));

        // Near 68 with the phone, the attic scene lights the flame, and Shift cannot put it out.
        ContinueAt(67, new[] { "Lighter", "celular" });
        WalkTo(68);
        Assert.True(Shown("LighterFlame"));
        Press(KeyCode.LeftShift);
        Assert.True(Shown("LighterFlame"));
    }

    [Fact]
    public void EAtAnItemWithTheLighterOffDoesNothingAndTabWaitsForAnOpenWindow()
    {
        ContinueAt(2, new[] { "Lighter" });
        E();
        Assert.False(Shown("MementoWindow") || Shown("ItemCloseIn"));
        Assert.Equal(new[] { "Lighter" }, Inventory);
        Press(KeyCode.LeftShift);
        E();
        Assert.True(Shown("MementoWindow"));
        Press(KeyCode.Tab);
        Assert.False(Shown("InventoryWindow"));
        Assert.True(Player.isOpen);
    }

    [Fact]
    public void OptionsWaitOnTheLastLineAndEachAnswerLeadsToItsSection()
    {
        // The question shows only the two-option pop-up; a further E and Tab change nothing while
        // it waits.
        ContinueAt(5.9f, new string[0]);
        Assert.Equal("The window is open. Close it?", Text("DialogueText"));
        E();
        Assert.True(Shown("PopUpOptions") && !Shown("PopUp3Options") && !Shown("DialogueBox"));
        E();
        Assert.Equal("The window is open. Close it?", Text("DialogueText"));
        Press(KeyCode.Tab);
        Assert.False(Shown("InventoryWindow"));
        Click("No");
        Assert.Equal("Let it be open then.", Text("DialogueText"));
        E();
        Assert.Equal("The night is quiet again.", Text("ShadowText"));
        E();
        Assert.False(Shown("Window") || Player.isOpen);

        WalkTo(8);
        E();
        Assert.True(Shown("PopUp3Options") && !Shown("PopUpOptions"));
        Click("Option3");
        Assert.Equal("A voice that calls her name.", Text("DialogueText"));
    }

    [Fact]
    public void ADialogueSignFreezesAndIsUsedUpWhileADialogueMoveSignLetsHerWalk()
    {
        ContinueAt(22, new string[0]);
        WalkTo(23);
        Assert.Equal("A painting of the house, with every window lit.", Text("DialogueText"));
        Assert.False(Player.isOpen);
        WalkTo(24);
        Assert.False(Shown("DialogueBox"));
        Assert.True(Shown("Painting"));

        ContinueAt(26.6f, new string[0]);
        // The noise sign stops her between 27.2 and 27.3 and, once E uses it up, the second walk
        // reaches 29, checked to one decimal place.
        WalkTo(29);
        Assert.InRange(X, 27.2f, 27.3f);
        Assert.True(Player.isOpen && Saw("sound SFX2Ch: noiseOutsideClip"));
        E();
        Assert.False(Shown("Dialogue_Noise"));
        Assert.True(House.Data.dialogues.Single(d => d.dialogue.name == "Dialogue_Noise").picked);
        WalkTo(29);
        Assert.Equal(29, X, 1);
    }
}
