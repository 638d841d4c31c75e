using UnityEngine;
using Xunit;

public class CatTests
{
    [Fact]
    public void CatRunsLeftTurningAndJumpsOnlyWhileGrounded()
    {
        DialogTests.NewScene();
        GameObject ground = new GameObject("Ground") { layer = 8 };
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        GameObject catObject = new GameObject("Cat") { tag = "Player" };
        catObject.transform.position = new Vector3(0, 1);
        catObject.AddComponent<BoxCollider2D>();
        Rigidbody2D body = catObject.AddComponent<Rigidbody2D>();
        catObject.AddComponent<Animator>();
        CatController cat = catObject.AddComponent<CatController>();
        cat.ground = 1 << 8;
        cat.groundCheck = new GameObject("GroundCheck").transform;
        cat.groundCheck.position = new Vector3(0, 0.5f);
        cat.groundCheck.parent = catObject.transform;

        Input.SetAxis("Horizontal", -1);
        for (int i = 0; i < 10; i++)
            Engine.RunFrame();
        Input.SetAxis("Horizontal", 0);
        Assert.True(catObject.transform.position.x < -1.5f);
        Assert.False(cat.IsFacingRight());
        Assert.True(cat.IsGrounded());

        Input.PressKey(KeyCode.Space);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.True(body.velocity.y > 5);
        Engine.RunFrame();
        Input.PressKey(KeyCode.Space);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.True(body.velocity.y < 5.5f);
        Assert.False(cat.IsGrounded());
    }
}
