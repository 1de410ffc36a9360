using UnityEngine;
using Xunit;

public class PhysicsTests
{
    // An item from the cannon's template, falling from the given spot.
    static GameObject Drop(GameObject template, Vector3 position)
    {
        // The copy is activated and given gravity after Instantiate, so it falls whatever state
        // the template is held in.
        GameObject item = Object.Instantiate(template, position, Quaternion.identity);
        item.SetActive(true);
        item.GetComponent<Rigidbody>().useGravity = true;
        return item;
    }

    [Fact]
    public void JumpsDriftAndLandBumpOpponentsAndBounceOffTheCube()
    {
        Arena arena = MatchTests.Live();
        PlayerController player1 = arena.contestants[0];
        PlayerController player2 = arena.contestants[1];
        // From x -0.5 the jump drifts right into player 2 near x 3, setting its isBounce and
        // pushing it out to between 5 and 7, while player 1 lands between 2 and 3.5.
        player1.transform.position = new Vector3(-0.5f, 0.56f, -3);
        Input.SetAxis("Horizontal", 1);
        Input.PressButton("Jump");
        Engine.Step();
        // Horizontal is released after one step, yet the jump keeps drifting right while airborne.
        Input.SetAxis("Horizontal", 0);
        Assert.True(player1.isFalling);
        Engine.Run(0.9f);
        Assert.True(player2.isBounce);
        Engine.Run(0.5f);
        Assert.False(player1.isFalling);
        Assert.Equal(0.56f, player1.transform.position.y, 2);
        Assert.InRange(player1.transform.position.x, 2f, 3.5f);
        Assert.InRange(player2.transform.position.x, 5f, 7f);

        // From x 2 the same jump meets the Cube, whose edge is at 4.75, and player 1 lands back
        // between -2 and 1.5, so it bounced off.
        player1.transform.position = new Vector3(2, 0.56f, 0);
        Input.SetAxis("Horizontal", 1);
        Input.PressButton("Jump");
        Engine.Step();
        Input.SetAxis("Horizontal", 0);
        Engine.Run(1.5f);
        Assert.False(player1.isFalling);
        Assert.InRange(player1.transform.position.x, -2f, 1.5f);

        // A press on a rendered frame that runs no physics step is not lost.
        Input.PressButton("Jump2");
        Engine.Step(false);
        Assert.True(player2.isFalling);
    }

    [Fact]
    public void TheCannonFiresByItsWeightsAndItemsComeToRest()
    {
        Arena arena = MatchTests.Live();
        foreach (PlayerController contestant in arena.contestants)
        {
            contestant.gameObject.SetActive(false);
        }
        // Tagging the bomb template lets its fired copies be counted with FindGameObjectsWithTag.
        arena.bomb.tag = "Bomb";
        // Weights of {0, 1, 0} leave the bomb, the second choice, as the only one that can be
        // fired.
        arena.cannon.probability = new float[] { 0, 1, 0 };
        arena.cannon.delayTime = 0;
        arena.cannon.enabled = true;
        Engine.Run(1f);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Bomb"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));

        // Weights of {1, 0, 0} give only candy, which carries the tag Item.
        arena.cannon.probability = new float[] { 1, 0, 0 };
        Engine.Run(0.7f);
        arena.cannon.enabled = false;
        GameObject[] candies = GameObject.FindGameObjectsWithTag("Item");
        Assert.NotEmpty(candies);
        // After 4 s every candy lies still at y 0.2 with a velocity of exactly zero, and inside z
        // -20 to 20; 6.1 s later all of them are gone.
        Engine.Run(4f);
        foreach (GameObject candy in candies)
        {
            Assert.True(candy.GetComponent<Candy>().onGround);
            Assert.Equal(0.2f, candy.transform.position.y, 2);
            Assert.True(candy.GetComponent<Rigidbody>().velocity == Vector3.zero);
            Assert.InRange(candy.transform.position.z, -20f, 20f);
        }
        Engine.Run(6.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void CandyTouchedByAPlayerOrAnAgentScoresAndIsGone()
    {
        Arena arena = MatchTests.Live();
        // Each candy falls onto a contestant: the one at (-3, 2, -3) onto player 1 and the one at
        // (-3, 2, 3) onto agent 1, so scores 0 and 2 each gain 1.
        GameObject forPlayer = Drop(arena.candy, new Vector3(-3, 2, -3));
        GameObject forAgent = Drop(arena.candy, new Vector3(-3, 2, 3));
        Engine.Run(1f);
        Assert.True(forPlayer == null);
        Assert.True(forAgent == null);
        Assert.Equal(new[] { 1, 0, 1, 0 }, arena.gameManager.scores);
        Assert.Equal("1", arena.gameManager.scoresText[2].text);
    }

    [Fact]
    public void ALandedBombBurstsThrowsNearbyContestantsAwayAndStunsThem()
    {
        Arena arena = MatchTests.Live();
        PlayerController near = arena.contestants[0];
        PlayerController far = arena.contestants[1];
        // The bomb at x -2 lands 1 unit from player 1 at x -3 and 1.8 from player 2 at x -0.2, so
        // both are thrown, the nearer one harder, while agent 1 is out of reach.
        far.transform.position = new Vector3(-0.2f, 0.56f, -3);
        Drop(arena.bomb, new Vector3(-2, 1, -3));
        // After 0.6 s the bomb has landed but not burst, so the loop steps up to 50 frames until
        // it does.
        Engine.Run(0.6f);
        Assert.False(near.isStun);
        for (int frame = 0; frame < 50 && !near.isStun; frame++)
        {
            Engine.Step();
        }
        Assert.True(near.isStun && far.isStun);
        Assert.True(near.stunFX.activeSelf);
        Assert.True(near.rb.velocity.x < -5f && near.rb.velocity.y > 2f);
        Assert.True(far.rb.velocity.x > 3f && far.rb.velocity.x < -near.rb.velocity.x);
        Assert.False(arena.contestants[2].isStun);

        // The stun still holds at 1.9 s and has ended by 2.1 s, along with its effect and animator
        // flag.
        Engine.Run(1.9f);
        Assert.True(near.isStun);
        Assert.True(near.transform.position.x < -4f && far.transform.position.x > 1f);
        Engine.Run(0.2f);
        Assert.False(near.isStun);
        Assert.False(near.stunFX.activeSelf);
        Assert.False(near.anim.GetBool("isStun"));
    }

    [Fact]
    public void ASplashSlowsContestantsInsideUntilTheyLeaveOrItVanishes()
    {
        Arena arena = MatchTests.Live();
        PlayerController player = arena.contestants[0];
        PlayerController agent = arena.contestants[2];
        // Player 1 at x -3 and the agent at x -1 each stand 1 unit from the splash at x -2, so
        // both slow from 4 to 0.5.
        agent.transform.position = new Vector3(-1, 0.56f, -3);
        Drop(arena.splash, new Vector3(-2, 1, -3));
        Engine.Run(0.6f);
        Assert.Equal(0.5f, player.speed);
        Assert.Equal(0.5f, agent.speed);

        // At z 3 the agent is out of the splash, and its speed is back to 4 after a single step.
        agent.transform.position = new Vector3(-1, 0.56f, 3);
        Engine.Step();
        Assert.Equal(4f, agent.speed);
        Engine.Run(4f);
        // Player 1 never leaves, so it stays at 0.5 until the splash vanishes 4.6 to 5.6 s after
        // the drop; then its speed returns to 4 and isSticky clears.
        Assert.Equal(0.5f, player.speed);
        Engine.Run(1f);
        Assert.Equal(4f, player.speed);
        Assert.False(player.isSticky);
    }

    [Fact]
    public void FallingIntoTheDeadZoneReturnsToTheMiddle()
    {
        Arena arena = MatchTests.Live();
        PlayerController player = arena.contestants[0];
        // Walking right from x 19.5 goes off the arena's edge: the first loop waits for a fall
        // below -1, the second for the respawn at y 0 or above.
        player.transform.position = new Vector3(19.5f, 0.56f, 0);
        Input.SetAxis("Horizontal", 1);
        for (int frame = 0; frame < 100 && player.transform.position.y > -1; frame++)
        {
            Engine.Step();
        }
        Input.SetAxis("Horizontal", 0);
        for (int frame = 0; frame < 100 && player.transform.position.y < 0; frame++)
        {
            Engine.Step();
        }
        // The respawn puts the player at exactly (0, 4, 0), and from there it drops back to
        // standing height 0.56 within 2 s.
        Assert.Equal(new Vector3(0, 4, 0), player.transform.position);
        Engine.Run(2f);
        Assert.Equal(0.56f, player.transform.position.y, 2);
    }

    [Fact]
    public void AnAgentWalksAroundTheCubeToTheNearestCandyThenWaits()
    {
        Arena arena = MatchTests.Live();
        Agent agent = (Agent)arena.contestants[2];
        foreach (PlayerController contestant in arena.contestants)
        {
            // Only the agent stays active, so no other contestant takes the candy.
            contestant.gameObject.SetActive(contestant == agent);
        }
        agent.transform.position = new Vector3(4.5f, 0.56f, -3);
        // The nearer candy is 6 units away along z, behind the Cube; the other is 9.5 away along
        // x, so the agent goes for the nearer one first.
        GameObject nearest = Drop(arena.candy, new Vector3(4.5f, 0.5f, 3));
        GameObject farther = Drop(arena.candy, new Vector3(-5, 0.5f, -3));
        float widest = 0;
        for (int frame = 0; frame < 250 && nearest != null; frame++)
        {
            Engine.Step();
            widest = System.Math.Max(widest, agent.transform.position.x);
        }
        // Past the Cube's edge at 4.75, by half its own width.
        Assert.True(widest > 5.1f);
        Assert.True(nearest == null);
        Assert.True(farther != null);
        Assert.Equal(1, arena.gameManager.scores[2]);
        for (int frame = 0; frame < 250 && farther != null; frame++)
        {
            Engine.Step();
        }
        Assert.Equal(2, arena.gameManager.scores[2]);

        // With no candy left, the agent holds exactly the same position for a full second.
        Vector3 resting = agent.transform.position;
        Engine.Run(1f);
        Assert.Equal(resting, agent.transform.position);
    }
}
