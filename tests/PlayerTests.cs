/*
 * Drives the player components with simulated mouse, wheel and axis input. A middle click sets a
 * ground point the player flies toward until a movement key takes over. A caster reports the
 * nearby walkable surface, and the wheel tilts the camera. Each test reads transforms and public
 * flags after a counted number of 0.02-second frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MiddleClickFliesThePlayerTowardTheGroundPointUntilAKeyMovesIt()
    {
        Scene.World();
        Scene.Ground();
        Scene.Camera();
        GameObject player = Scene.Player;
        player.transform.position = new Vector3(0f, 3f, 0f);
        ThirdPersonMovement movement = player.AddComponent<ThirdPersonMovement>();
        MoveToClickPoint clickMove = player.AddComponent<MoveToClickPoint>();
        clickMove.clickableDistance = 1f;
        // The point is about 8.5 units from the player at height 3, beyond the reach of 1, so the
        // click must not start a move.
        Scene.Click(2, new Vector3(8f, 0f, 0f));
        Scene.Run(1);
        Assert.False(clickMove.isClickMoving);

        clickMove.clickableDistance = 50f;
        Vector3 toTarget = (new Vector3(8f, 0f, 0f) - player.transform.position).normalized;

        Scene.Click(2, new Vector3(8f, 0f, 0f));
        // Over 51 frames the player is expected to cover exactly one unit along the line to the
        // point. It should also face within about 26 degrees of that line, the angle whose cosine
        // is 0.9.
        Scene.Run(51);

        Assert.Equal(new Vector3(8f, 0f, 0f), clickMove.target);
        Assert.Equal(1f, Vector3.Distance(new Vector3(0f, 3f, 0f), player.transform.position), 3);
        Assert.Equal(1f, Vector3.Dot((player.transform.position - new Vector3(0f, 3f, 0f)).normalized, toTarget), 3);
        Assert.True(Vector3.Dot(player.transform.forward, toTarget) > 0.9f);

        Input.SetAxis("Vertical", 1f);
        Scene.Run(1);
        Assert.False(clickMove.isClickMoving);
        Assert.True(movement.isMoving);
        Vector3 before = player.transform.position;
        Scene.Run(10);
        // Ten frames of 0.02 seconds yielding 0.2 forward means the key-driven speed is expected
        // to be one unit per second.
        Assert.Equal(0.2f, Vector3.Dot(player.transform.position - before, player.transform.forward), 3);

        Input.SetAxis("Vertical", 0f);
        // Standing 0.1 above the ground top at y = 0 is expected to count as grounded.
        player.transform.position = new Vector3(0f, 0.1f, 0f);
        Scene.Run(1);
        Assert.True(movement.m_IsGrounded);
    }

    [Fact]
    public void GroundCasterPrefersTheWalkableAheadAndForgetsWhenNoneIsNear()
    {
        Scene.World();
        GameObject ground = Scene.Ground();
        GameObject wall = Scene.Make("Wall", "Untagged", 0f, 1f, 2f);
        wall.layer = ground.layer;
        wall.AddComponent<BoxCollider>();
        GroundCaster caster = Scene.Make("Caster", "Untagged", 0f, 1f, 0f).AddComponent<GroundCaster>();
        // From y = 1, both 2-unit casts reach the ground one unit below and the wall's near face
        // half a unit ahead; the wall is expected to win. At y = 10 nothing is within reach, so
        // both fields clear.
        caster.dwnCastHeight = caster.fwdCastHeight = 2f;

        Scene.Run(2);
        Assert.True(caster.touchingWalkable);
        Assert.Same(wall.transform, caster.touchingObject);

        caster.transform.position = new Vector3(0f, 10f, 0f);
        Scene.Run(1);
        Assert.False(caster.touchingWalkable);
        Assert.Null(caster.touchingObject);
    }

    [Fact]
    public void TheWheelTiltsTheCameraPartWayAndItRestsAtItsFromAngle()
    {
        Scene.World();
        Transform camera = Scene.Camera().gameObject.AddComponent<CameraAngle>().transform;

        Input.SetAxis("Mouse ScrollWheel", -0.05f);
        Scene.Run(1);
        // A wheel step of -0.05 is expected to leave the pitch at 6 degrees, and releasing the
        // wheel returns it to 15.
        Assert.Equal(6f, camera.localEulerAngles.x, 2);

        Input.SetAxis("Mouse ScrollWheel", 0f);
        Scene.Run(1);
        Assert.Equal(15f, camera.localEulerAngles.x, 2);
    }
}
