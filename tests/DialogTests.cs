/*
 * Checks the dialog box and the character rules on scenes built by hand. Each test first empties
 * the shared scene through NewScene, then drives it one frame at a time with Engine.RunFrame. The
 * assertions pin down how many frames typing, continuing and knockback take.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's scene is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DialogTests
{
    /// <summary>
    /// Empties the scene and closes any dialog an earlier test left open.
    /// </summary>
    internal static void NewScene()
    {
        SceneManager.LoadScene(99);
        Engine.RunFrame();
        // The flag is static and outlives the scene, and a dialog still marked as shown makes
        // StartDialog ignore the next one, as the first test proves.
        DialogManager.dialogIsDisplayed = false;
    }

    [Fact]
    public void DialogTypesALetterAFrameContinuesThenCallsBackAndIgnoresASecondDialog()
    {
        NewScene();
        GameObject box = new GameObject("DialogBox");
        DialogManager manager = box.AddComponent<DialogManager>();
        manager.dialogText = box.AddComponent<Text>();
        manager.anim = box.AddComponent<Animator>();
        manager.continueButton = new GameObject("Continue").AddComponent<Button>();
        Engine.RunFrame();
        int ended = 0;
        manager.actionAtEnd = () => ended++;

        manager.StartDialog(new Dialog { sentences = new[] { "Hi", "Bye" } });
        manager.StartDialog(new Dialog { sentences = new[] { "Other" } });
        // The first letter shows at once and each frame adds one more. "H" rather than "Other"
        // also proves the second StartDialog was ignored.
        Assert.Equal("H", manager.dialogText.text);
        Assert.True(manager.anim.GetBool("IsOpen"));
        Engine.RunFrame();
        Assert.Equal("Hi", manager.dialogText.text);

        manager.continueButton.onClick.Invoke();
        // Continue shows "B" at once and the two frames add "y" and "e", while actionAtEnd has
        // still not run.
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.Equal("Bye", manager.dialogText.text);
        Assert.Equal(0, ended);

        // Continue on the last sentence ends the dialog with no frame run: the callback fires,
        // IsOpen clears and the static flag resets.
        manager.continueButton.onClick.Invoke();
        Assert.Equal(1, ended);
        Assert.False(manager.anim.GetBool("IsOpen"));
        Assert.False(DialogManager.dialogIsDisplayed);
    }
}

public class CharacterRuleTests
{
    [Fact]
    public void ApplyDamageKnocksAwayFromTheHitSideWhileLifeIsLeftElseDies()
    {
        DialogTests.NewScene();
        GameObject hit = new GameObject("Hit");
        Rigidbody2D body = hit.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        Character character = hit.AddComponent<Character>();
        character.lifePoint = 3;
        // Gravity is off, so only knockback moves the body: a second argument of true pushes it
        // toward +x, and false pushes it toward −x.
        character.ApplyDamage(1, true);
        Engine.RunFrame();
        Assert.True(body.velocity.x > 0);
        // Zeroing the velocity lets the sign of the next knockback be read on its own.
        body.velocity = new Vector2(0, 0);
        character.ApplyDamage(1, false);
        Engine.RunFrame();
        Assert.True(body.velocity.x < 0);
        Assert.True(character.IsAlive());
        // The third point of damage takes lifePoint from 3 to 0, and IsAlive turns false without a
        // frame being run.
        character.ApplyDamage(1, false);
        Assert.False(character.IsAlive());
    }

    [Fact]
    public void EnemyStaysPutWithNoPlayerInTheScene()
    {
        DialogTests.NewScene();
        GameObject enemy = new GameObject("Walker") { tag = "Ennemie" };
        Rigidbody2D body = enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnnemieController>();
        Engine.RunFrame();
        // With nothing tagged Player, the enemy has nothing to move toward.
        Assert.Equal(0, body.velocity.x);
    }
}
