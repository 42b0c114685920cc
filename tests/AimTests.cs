using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AimTests : GameTest
{
    [Fact]
    public void HeldMouseShowsAPathThatBouncesOffAWallAndReleaseDashesAlongIt()
    {
        Load("Level1", 5.1f);
        Reflect reflect = Find<Reflect>("Player");
        Pointer(-7, -2); // 4 units left of the player: it aims 4 units right, at the fragile wall
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Run(0.1f);
        Assert.Equal(3, reflect.lr.positionCount);
        Near(new Vector3(-0.8f, -2, 0), reflect.points[1]);
        Near(new Vector3(-2.6f, -2, 0), reflect.points[2]);

        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Run(0.2f);
        Assert.True(reflect.isMoving);
        Near(Player.position, reflect.lr.GetPosition(0));
        Engine.Run(1);
        Near(new Vector3(-2.6f, -2, 0), Player.position);
        Assert.False(reflect.isMoving);
        Assert.Empty(reflect.points);
        Assert.Equal(0, reflect.lr.positionCount);
    }

    [Fact]
    public void OneFingerAimsFromWhereItTouchedAndDashesWhenLifted()
    {
        Load("Level1", 5.1f);
        Finger(TouchPhase.Began, 960);
        Finger(TouchPhase.Ended, 960);
        Input.touches = new Touch[0];
        Engine.Run(0.1f);
        Near(new Vector3(-3, -2, 0), Player.position); // a tap with no drag aims at nothing
        for (int tap = 0; tap < 2; tap++) // the second during the dash, which it leaves alone
        {
            Finger(TouchPhase.Began, 960);
            Finger(TouchPhase.Moved, 852 - 108 * tap, -108 - 108 * tap);
            Finger(TouchPhase.Ended, 852 - 108 * tap);
            Input.touches = new Touch[0];
        }
        Engine.Run(0.5f);
        Near(new Vector3(-2, -2, 0), Player.position);
    }

    [Fact]
    public void SpaceAimInsideWallsEndsItsFrameWithAPathAsLongAsTheChargeThenDashes()
    {
        Load("Level1", 0.1f);
        ReflectTest2 aim = Find<ReflectTest2>("Player");
        Pointer(-3, 2); // straight up, between the top and bottom walls
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame(1 / 60f);
        float charge = aim.dist;
        Assert.True(aim.points.Count > 3);
        Assert.InRange(Length(aim.points), charge, charge + 0.01f * aim.points.Count); // each bounce steps 0.01 off the wall
        Assert.True(aim.points[1].y > -2 && Math.Abs(aim.points[1].x + 3) < 0.01f);

        Engine.Frame(1 / 60f);
        Assert.True(aim.dist > charge);
        Assert.True(aim.maxDist > 10); // the charge grows with the time Space is held
        Input.SetKey(KeyCode.Space, false);
        Engine.Frame(1 / 60f);
        Assert.Equal(0, aim.dist);
        Engine.Run(Length(aim.points) / aim._unitsPerSecond + 0.2f);
        Near(aim.points.Last(), Player.position);
        Assert.False(aim.isMoving);
    }

    // One finger at pixel (x, 540) for a frame, moved by delta since the last frame.
    static void Finger(TouchPhase phase, float x, float delta = 0)
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 540), deltaPosition = new Vector2(delta, 0) } };
        Engine.Frame(1 / 60f);
    }

    static float Length(List<Vector3> points) => Enumerable.Range(1, points.Count - 1).Sum(i => Vector3.Distance(points[i - 1], points[i]));
}
