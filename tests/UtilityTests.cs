/*
 * Checks the standard utility scripts inside a running level: a camera that follows the tractor, a
 * tyre that copies its wheel, an activator that acts on a timed list, and a destructor with an
 * optional child detach. Set writes private instance fields through reflection, and holders start
 * inactive so their settings are in place before the scripts run.
 */
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using static UnityStandardAssets.Utility.TimedObjectActivator;

public class UtilityTests : GameTest
{
    /// <summary>
    /// GetField returns null when the name does not match a private instance field, so a misspelt
    /// name fails with a null reference.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    [Fact]
    public void TheCameraTrailsTheTractorAndTheTyreTurnsWithItsWheel()
    {
        Level(2);
        var follow = Get<SmoothFollow>("Camera");
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 3f);
        var tractor = game.Find("Tractor").transform;
        // With the tractor at (5, 0, 5) facing 90 degrees, ten seconds of damping settle the
        // camera at (-5, 5, 5), also facing 90 degrees.
        tractor.position = new Vector3(5, 0, 5);
        tractor.eulerAngles = new Vector3(0, 90, 0);
        game.Find("Wheel").transform.eulerAngles = new Vector3(30, 0, 0);
        Play("wait 10");
        var camera = game.Find("Camera").transform;
        Assert.Equal(-5, camera.position.x, 2);
        Assert.Equal(5, camera.position.y, 2);
        Assert.Equal(5, camera.position.z, 2);
        Assert.Equal(90, camera.eulerAngles.y, 2);
        Assert.Equal(game.Find("Wheel").transform.rotation, game.Find("Tyre").transform.rotation);
    }

    [Fact]
    public void TimedObjectActivatorActsOnEachEntryAfterItsDelay()
    {
        Level(1);
        // The holder stays inactive until its entries are filled in, so its timers start only when
        // it is activated.
        var holder = new GameObject("Timer");
        holder.SetActive(false);
        GameObject shown = new GameObject("Shown"), hidden = new GameObject("Hidden"), gone = new GameObject("Gone");
        shown.SetActive(false);
        game.Add<TimedObjectActivator>(holder).entries.entries = new[]
        {
            new Entry { target = shown, action = Action.Activate, delay = 1 },
            new Entry { target = hidden, action = Action.Deactivate, delay = 2 },
            new Entry { target = gone, action = Action.Destroy, delay = 3 },
            new Entry { action = Action.ReloadLevel, delay = 4 },
        };
        holder.SetActive(true);
        // 0.98 seconds is just short of the first one-second delay, and 0.02 more reaches it.
        Play("wait 0.98");
        Assert.False(shown.activeSelf);
        Play("wait 0.02");
        Assert.True(shown.activeSelf);
        Assert.True(hidden.activeSelf);
        Play("wait 1");
        Assert.False(hidden.activeSelf);
        // A Unity object converts to false once destroyed, so this passes while the object still
        // exists.
        Assert.True(gone);
        Play("wait 1");
        Assert.False(gone);
        // The reload entry has no target and prints the scene it loads four seconds after
        // activation.
        Assert.Contains("Scene: Level1", Play("wait 1"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TimedObjectDestructorDestroysItsObjectAfterTheTimeOut(bool detach)
    {
        var holder = new GameObject("Smoke");
        holder.SetActive(false);
        var child = new GameObject("Spark");
        child.transform.SetParent(holder.transform);
        // The flag is set while the holder is inactive, so it applies before the timeout starts.
        Set(holder.AddComponent<TimedObjectDestructor>(), "m_DetachChildren", detach);
        holder.SetActive(true);
        Play("wait 0.98");
        Assert.True(holder);
        Play("wait 0.02");
        Assert.False(holder);
        // The child survives the parent's destruction only when it was detached.
        Assert.Equal(detach, (bool)child);
    }
}
