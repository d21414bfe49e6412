using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests : Level
{
    // A body with a physics body, a sprite, a collider, a patrol and one child.
    static GameObject Creature(string tag, string childTag)
    {
        GameObject body = Make(tag);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<BoxCollider2D>();
        body.AddComponent<enemyMovement>();
        // This child is what the stomp and friend tests hit, through GetChild(0); it is the body's
        // only child.
        Make(childTag).transform.parent = body.transform;
        return body;
    }

    [Fact]
    public void Arrows_move_the_character()
    {
        GameObject character = Make("Player");
        CharacterController2D controller = character.AddComponent<CharacterController2D>();
        controller.character = character;
        controller.speed = 4;
        controller.jumpHeight = 2;
        // Keys stay held across frames until the set is cleared, so each phase clears it before
        // adding its own key.
        Input.keysHeld.Add(KeyCode.LeftArrow);
        // On this first frame Start runs before Update, and the move happens inside the frame.
        Engine.Frame(0.5f);
        // A half-second frame with LeftArrow held at speed 4 is expected to leave x at 2; the
        // quarter-second RightArrow frame then brings it to 1.
        Assert.Equal(2, character.transform.position.x);
        Input.keysHeld.Clear();
        Input.keysHeld.Add(KeyCode.RightArrow);
        Engine.Frame(0.25f);
        Assert.Equal(1, character.transform.position.x);
        Input.keysHeld.Clear();
        Input.keysHeld.Add(KeyCode.UpArrow);
        // Two quarter-second frames with UpArrow held are expected to leave x at 1 and raise y to
        // 4.
        Engine.Frame(0.25f);
        Engine.Frame(0.25f);
        Assert.Equal(new Vector3(1, 4, 0), character.transform.position);
    }

    [Fact]
    public void Enemy_and_friend_patrol_and_turn_on_each_hit_and_other_tags_never_turn()
    {
        enemyMovement enemy = Make("enemy").AddComponent<enemyMovement>();
        enemyMovement friend = Make("friend").AddComponent<enemyMovement>();
        enemyMovement other = Make("coin").AddComponent<enemyMovement>();
        // One 0.1 s frame runs Start and Update on all three patrollers; the enemy is expected at
        // x = 0.03 after it.
        Engine.Frame(0.1f);
        Assert.Equal(0.03f, enemy.transform.position.x);
        // Hit calls OnCollisionEnter2D directly on the receiver's object, so no physics is needed;
        // each call pairs a patroller's tag with a different other tag.
        Hit(enemy, Make("wall"));
        Hit(friend, Make("friend"));
        Hit(other, Make("wall"));
        Assert.True(enemy.getIsColliding());
        Assert.False(enemy.getGoingLeft());
        Assert.False(friend.getGoingLeft());
        // The coin-tagged patroller is expected to keep going left after hitting a wall.
        Assert.True(other.getGoingLeft());
        Engine.Frame(0.1f);
        Assert.Equal(0, enemy.transform.position.x);
        // A hit with another enemy is expected to clear the colliding flag and send it left again.
        Hit(enemy, Make("enemy"));
        Assert.False(enemy.getIsColliding());
        Assert.True(enemy.getGoingLeft());
    }

    [Fact]
    public void Hud_shows_lives_and_no_points()
    {
        // Player already ran one frame, so the HUD text is set by the time it returns.
        handleDeath death = Player(4);
        Assert.Equal("lives: 4", death.livesText.text);
        Assert.Equal("points: 0", death.pointsText.text);
    }

    [Fact]
    public void Coin_scores_and_is_removed()
    {
        handleDeath death = Player();
        GameObject coin = Make("coin");
        coin.AddComponent<BoxCollider2D>();
        Hit(death, coin);
        Assert.Equal("points: 1", death.pointsText.text);
        // The coin's BoxCollider2D is the only one in the level, so a null lookup means the coin
        // object was destroyed.
        Assert.Null(Object.FindObjectOfType<BoxCollider2D>());
    }

    [Fact]
    public void Stomped_enemy_scores_is_squashed_and_removed_after_two_seconds()
    {
        handleDeath death = Player();
        GameObject enemy = Creature("enemy", "enemyHead");
        // The hit is on the enemyHead child, yet the squash, retag and delayed removal all apply
        // to the body.
        Hit(death, enemy.transform.GetChild(0).gameObject);
        Assert.Equal("points: 1", death.pointsText.text);
        Assert.Equal(new Vector3(-0.18f, 0.05f, 1), enemy.transform.localScale);
        Assert.Equal("deadEnemy", enemy.tag);
        // Destroy with a delay queues the object until game time reaches it, so 1.9 s falls short
        // of the 2 s and the extra 0.2 s passes it.
        Engine.Frame(1.9f);
        Assert.NotNull(Object.FindObjectOfType<enemyMovement>());
        Engine.Frame(0.2f);
        Assert.Null(Object.FindObjectOfType<enemyMovement>());
    }

    [Fact]
    public void Friend_scores_and_is_removed_its_head_costs_a_point_and_squashes()
    {
        handleDeath death = Player();
        GameObject friend = Creature("friend", "friend");
        GameObject other = Creature("friend", "friendHead");
        // The first creature's child is tagged friend and the second's friendHead, which separates
        // gaining a point from losing one.
        Hit(death, friend.transform.GetChild(0).gameObject);
        Assert.Equal("points: 1", death.pointsText.text);
        Hit(death, other.transform.GetChild(0).gameObject);
        Assert.Equal("points: 0", death.pointsText.text);
        Assert.Equal(new Vector3(-0.18f, 0.05f, 1), other.transform.localScale);
        // After 0.6 s the first friend's child is expected to be gone.
        Engine.Frame(0.6f);
        Assert.Equal(0, friend.transform.childCount);
    }

    [Fact]
    public void Enemy_flower_and_bad_block_cost_a_life_and_knock_back()
    {
        handleDeath death = Player();
        // Dropping from 1 to 0 lives is expected not to reload the scene; the next test shows that
        // a hit taken at 0 lives does.
        Hit(death, Make("enemy"));
        Assert.Equal("lives: 2", death.livesText.text);
        Assert.Equal(new Vector3(-1, 1, 0), death.transform.position);
        Hit(death, Make("flower"));
        Assert.Equal("lives: 1", death.livesText.text);
        Assert.Equal(new Vector3(-3, 2, 0), death.transform.position);
        Hit(death, Make("badBlock"));
        Assert.Equal("lives: 0", death.livesText.text);
        Assert.Equal(new Vector3(-5, 12, 0), death.transform.position);
    }

    [Fact]
    public void At_zero_lives_or_on_the_bottom_the_level_restarts()
    {
        // Starting in level 1 shows that the restart reloads the current scene, not level 0, and
        // the reload destroys every object, including the player.
        SceneManager.LoadScene(1);
        foreach (string tag in new[] { "enemy", "flower", "badBlock", "bottom" })
        {
            // A new player is built on each pass, since the reload destroyed the previous one.
            Hit(Player(0), Make(tag));
            Assert.Null(Object.FindObjectOfType<handleDeath>());
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void Grown_player_hit_shrinks_and_keeps_its_lives()
    {
        foreach (string tag in new[] { "enemy", "flower", "badBlock" })
        {
            // The growItem hit grows the player, so the first damaging hit only shrinks it (y
            // scale 2.03) and the second costs a life.
            handleDeath death = Player();
            Hit(death, Make("growItem"));
            Hit(death, Make(tag));
            Assert.Equal(new Vector3(1, 2.03f, 0), death.transform.localScale);
            Assert.Equal("lives: 3", death.livesText.text);
            Hit(death, Make(tag));
            Assert.Equal("lives: 2", death.livesText.text);
        }
    }

    [Fact]
    public void Question_block_spawns_an_item_that_grows_the_player_once_and_blocks_turn_grey()
    {
        handleDeath death = Player();
        GameObject item = Make("growItem");
        item.AddComponent<Rigidbody2D>();
        // The item is an inactive prefab; FindObjectOfType skips it, and Instantiate activates and
        // wakes the copy.
        item.SetActive(false);
        GameObject block = Make("questionBlock", 3, 2);
        SpriteRenderer blockRenderer = block.AddComponent<SpriteRenderer>();
        block.AddComponent<blockProperties>().item = item;
        // This floatingBlock has no blockProperties, so the check shows that greying out needs
        // only a SpriteRenderer.
        SpriteRenderer floatingRenderer = Make("floatingBlock").AddComponent<SpriteRenderer>();
        Hit(death, block);
        Hit(death, floatingRenderer.gameObject);
        foreach (SpriteRenderer renderer in new[] { blockRenderer, floatingRenderer })
        {
            Assert.Equal("deadEnemy", renderer.tag);
            Assert.Same(death.defaultBlock, renderer.sprite);
            Assert.Equal(Color.gray, renderer.color);
        }
        // With the prefab inactive, this finds only the spawned copy, expected 1.5 above the block
        // at (3, 2).
        GameObject spawned = Object.FindObjectOfType<Rigidbody2D>().gameObject;
        Assert.Equal(new Vector3(3, 3.5f, 0), spawned.transform.position);
        // The item grows the player once and is removed.
        Hit(death, spawned);
        // A second growItem hit is expected to change nothing, since the player grows only once.
        Hit(death, Make("growItem"));
        Assert.Equal(new Vector3(0, 2, 0), death.transform.position);
        Assert.Equal(new Vector3(1.5f, 2.5f, 0), death.transform.localScale);
        // A null lookup shows the spawned copy was destroyed when it grew the player.
        Assert.Null(Object.FindObjectOfType<Rigidbody2D>());
    }

    [Fact]
    public void Exit_from_level_0_loads_level_1_and_from_level_1_level_0()
    {
        // The scene load destroys this player, so the second line builds a new one in level 1.
        Hit(Player(), Make("exit"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Hit(Player(), Make("exit"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
