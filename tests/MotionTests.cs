/*
 * Checks the per-frame behaviour of small movement and effect scripts on hand-built objects. Each
 * test steps Frames and reads velocity, transform, sprite colour, whether an object still exists
 * or the recorded sounds. Speeds come from the ManagerInGame fields times DynamicSize.multiplier,
 * and timers are checked by stepping to just before and just after their limit.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Movers, the range ring, the shadow, short-lived effects, the bounce sound.</summary>
public class MotionTests : EngineTest
{
    [Fact]
    public void MoversRunAlongOneAxisAtSpeedTimesMultiplier()
    {
        ManagerInGame manager = Make("Manager").AddComponent<ManagerInGame>();
        manager.ratePopUp = Make("Rate");
        manager.finalEnemySpeed = 3f;
        manager.finalTargetSpeed = 1.5f;
        // Multiplier 2 doubles the manager's speeds: enemy 3 becomes 6 and target 1.5 becomes 3.
        DynamicSize.multiplier = 2f;
        GameObject enemy = Make("Enemy");
        Rigidbody2D enemyBody = enemy.AddComponent<Rigidbody2D>();
        MoveEnemiesDynamic mover = enemy.AddComponent<MoveEnemiesDynamic>();
        Rigidbody2D targetBody = Make("Target").AddComponent<Rigidbody2D>();
        targetBody.gameObject.AddComponent<MoveTargetsDynamic>();
        Frames(1, 0.02f);
        // A zero product means x or y is zero, so the body moves along one axis only.
        Assert.Equal(0f, enemyBody.velocity.x * enemyBody.velocity.y);
        Assert.Equal(6f, enemyBody.velocity.magnitude, 4);
        Assert.Equal(0f, targetBody.velocity.x * targetBody.velocity.y);
        Assert.Equal(3f, targetBody.velocity.magnitude, 4);

        // New speeds are taken up on the next frame: 1 × 2 = 2 and 2 × 2 = 4.
        manager.finalEnemySpeed = 1f;
        manager.finalTargetSpeed = 2f;
        Frames(1, 0.02f);
        Assert.Equal((2f, 4f), (enemyBody.velocity.magnitude, targetBody.velocity.magnitude));

        // Only Target-tagged contacts change inRange: an Enemy enter leaves it true and a Target
        // exit clears it.
        enemy.SendMessage("OnTriggerEnter2D", Tagged("Target"));
        enemy.SendMessage("OnTriggerEnter2D", Tagged("Enemy"));
        Assert.True(mover.inRange);
        enemy.SendMessage("OnTriggerExit2D", Tagged("Target"));
        Assert.False(mover.inRange);
    }

    [Fact]
    public void RingFollowsItsSiblingAndFadesInWithTwoEnemies()
    {
        GameObject animation = Make("Animation");
        GameObject target = Make("Target", animation);
        // The target is scaled to 0.5, yet after a frame the ring's local scale is 1.
        target.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        RangeScript ring = Make("Range", animation).AddComponent<RangeScript>();
        SpriteRenderer sprite = ring.gameObject.AddComponent<SpriteRenderer>();
        Frames(1, 0.02f);
        Assert.Equal(1f, ring.transform.localScale.x);

        // With one enemy inside, the ring stays fully transparent after 0.2 s.
        ring.gameObject.SendMessage("OnTriggerEnter2D", Tagged("Enemy"));
        Frames(10, 0.02f);
        Assert.Equal(0f, sprite.color.a);
        // With a second enemy it reaches alpha 1 in the same 0.2 s and moves onto the target's new
        // position.
        ring.gameObject.SendMessage("OnTriggerEnter2D", Tagged("Enemy"));
        target.transform.position = new Vector3(2f, 3f, 0f);
        Frames(10, 0.02f);
        Assert.Equal(1f, sprite.color.a);
        Assert.Equal((2f, 3f), (ring.transform.position.x, ring.transform.position.y));

        // After one of the two leaves, alpha falls back to 0.
        ring.gameObject.SendMessage("OnTriggerExit2D", Tagged("Enemy"));
        Frames(10, 0.02f);
        Assert.Equal(0f, sprite.color.a);
    }

    [Fact]
    public void ShadowSitsDownRightAndCopiesRotationAndScale()
    {
        GameObject parent = Make("Enemy");
        Transform enemy = Make("Sprite", parent).transform;
        ShadowScript shadow = Make("Shadow", parent).AddComponent<ShadowScript>();
        // Offset 0.1 puts the shadow at (2 + 0.1, 3 − 0.1) = (2.1, 2.9), down and right of the
        // sprite; rotation z 0.6 and scale 2 are copied.
        shadow.offset = 0.1f;
        enemy.position = new Vector3(2f, 3f, 0f);
        enemy.rotation = new Quaternion(0f, 0f, 0.6f, 0.8f);
        enemy.localScale = new Vector3(2f, 2f, 1f);
        Frames(1, 0.02f);
        Assert.Equal((2.1f, 2.9f), (shadow.transform.position.x, shadow.transform.position.y));
        Assert.Equal(0.6f, shadow.transform.rotation.z);
        Assert.Equal(2f, shadow.transform.localScale.x);
    }

    [Fact]
    public void EffectsSetTheirTextAndVanishOnTime()
    {
        Make("Pfx").AddComponent<PFX_SelfDestroy>();
        GameObject text = Make("ScoreText");
        ScoreTextFX scoreText = text.AddComponent<ScoreTextFX>();
        scoreText.scoreText = text.AddComponent<TextMeshProUGUI>();
        scoreText.animator = text.AddComponent<Animator>();
        // The 1.2 s clip length sets when the score text removes itself.
        scoreText.animator.clip = new AnimationClip { length = 1.2f };
        scoreText.SetText("+1");
        Assert.Equal("+1", scoreText.scoreText.text);

        // Pfx is still there after 0.7 s and gone by 0.9 s; ScoreText outlives it and is gone by
        // 1.3 s, after its 1.2 s clip.
        Frames(7, 0.1f);
        Assert.NotNull(GameObject.Find("Pfx"));
        Frames(2, 0.1f);
        Assert.Null(GameObject.Find("Pfx"));
        Assert.NotNull(GameObject.Find("ScoreText"));
        Frames(4, 0.1f);
        Assert.Null(GameObject.Find("ScoreText"));
    }

    [Fact]
    public void BounceSoundsAtMostOncePerHalfSecond()
    {
        GameObject player = Make("Player");
        player.AddComponent<PlayerBounceSound>();
        Frames(1, 0.02f);
        // A contact straight after the first frame plays nothing.
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Empty(sounds);
        // Contacts 0.4 s apart do not each sound: by the third only one ball is heard, and a
        // second comes 0.1 s later.
        Frames(4, 0.1f);
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Frames(4, 0.1f);
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Single(sounds);
        Frames(1, 0.1f);
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Equal(new[] { "ball", "ball" }, sounds);
    }
}
