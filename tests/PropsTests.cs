/*
 * Checks the props of the Level scene. Each test opens a scene, drives it with scripted commands
 * passed to Game.Do, and then asserts on component fields, input axes, printed output and
 * notifications. The commands seen here are clicks on named methods, key presses, axis values,
 * trigger enters and exits, and timed waits. PropsSettle hooks Engine.onFrame before calling Open,
 * so its handler runs while the scene loads.
 */
using UnityEngine;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;
using Xunit;

public class PropsTests
{
    /// <summary>
    /// Records each notification by appending one character: "+" for RideCar and "-" for UnRideCar.
    /// The first append onto a null string gives "+", so the count and order of calls can be
    /// compared as a string such as "++--".
    /// </summary>
    class Seen : MonoBehaviour
    {
        public string last;
        void RideCar() => last += "+";
        void UnRideCar() => last += "-";
    }

    /// <summary>
    /// Always opens Level, whatever T is, and returns the component of type T on the object with
    /// the given name.
    /// </summary>
    static T Open<T>(string name)
    {
        Game.Open("Level");
        return Game.Get<T>(name);
    }

    [Fact]
    public void LightsSwitchAndStay()
    {
        LightButton b = Open<LightButton>("LightButton");
        // On means both light objects are active and freash has scale x 1. Off means both are
        // inactive and the scale is 0.
        void Lit(bool on) => Assert.True(b.light.activeSelf == on && b.light1.activeSelf == on && b.freash.localScale.x == (on ? 1 : 0));
        Lit(false);
        // The scene is reloaded after the click, so b is fetched again before checking that the
        // lit state survived the reload.
        Game.Do("click LightButton Click", "scene Level");
        b = Game.Get<LightButton>("LightButton");
        Lit(true);
        Game.Do("click LightButton Click");
        Lit(false);
    }

    [Fact]
    public void GearSetsThePedal()
    {
        DirCtrl d = Open<DirCtrl>("DirCtrl");
        // The gear decides what the pedal does. After OnDown a press gives Vertical -1 and turns
        // rButton white. After OnUp the same press gives +1 and turns dButton white.
        Game.Do("click DirCtrl OnDown", "click Pedal OnPointerDown");
        Assert.True(GetAxis("Vertical") == -1 && d.rButton.color == Color.white);
        Game.Do("click DirCtrl OnUp", "click Pedal OnPointerDown");
        Assert.True(GetAxis("Vertical") == 1 && d.dButton.color == Color.white);
    }

    [Fact]
    public void DriverSteers()
    {
        Animator a = Open<Animator>("Driver");
        // Each pair is a Horizontal axis value and the animator state expected for it: 1 turns
        // right, -1 turns left and 0 idles.
        foreach (var (v, state) in new[] { ("1", "DriveTurnRight"), ("-1", "DriveTurnLeft"), ("0", "IdleDrive") })
        {
            Game.Do("axis Horizontal " + v);
            Assert.Equal(state, a.state);
        }
    }

    [Fact]
    public void VAndCGetInAndOut()
    {
        VehicleController car = Open<VehicleController>("Bus");
        Seen seen = new GameObject("Seen").AddComponent<Seen>();
        foreach (string n in new[] { "RideCar", "UnRideCar" }) NotificationCenter.DefaultCenter.AddObserver(seen, n);
        // V pressed outside the triggers must do nothing: the car stays unusable, Seen gets no
        // call and no ride sound is printed.
        Game.Do("key V", "wait 0.5");
        Assert.False(car.isCanUse || seen.last != null || Game.Printed.Contains("sound: Ride"));
        // Inside both triggers, V starts getting in, but isCanUse stays false until the 0.5 s wait
        // has passed.
        Game.Do("enter GoUpTriger Seen", "enter RideTriger Seen", "key V");
        Assert.False(car.isCanUse);
        Game.Do("wait 0.5");
        Assert.True(car.isCanUse && seen.last == "++" && Game.Printed.Contains("sound: Ride"));
        // C reverses the ride, appending two UnRideCar marks after the wait.
        Game.Do("key C", "wait 0.5");
        Assert.False(car.isCanUse || seen.last != "++--");
        // havePeople on each trigger follows presence: true after enter, false after exit.
        foreach (string e in new[] { "enter", "exit" })
        {
            Game.Do(e + " GoUpTriger Seen", e + " RideTriger Seen");
            Assert.True(Game.Get<GoUpTriger>("GoUpTriger").havePeople == (e == "enter") && Game.Get<RideTriger>("RideTriger").havePeople == (e == "enter"));
        }
    }

    [Fact]
    public void DayAndNight()
    {
        Light lamp = Open<Light>("Lamp0");
        Assert.False(lamp.enabled);
        // The lamp starts disabled. Setting night in the user data and posting CheckPointLight
        // switches it on.
        Main.Sington().GetUserData().isDayTime = false;
        NotificationCenter.DefaultCenter.PostNotification(lamp, "CheckPointLight");
        Assert.True(lamp.enabled);
        MaterialReplace m = Game.Get<MaterialReplace>("MaterialReplace");
        // Switching day, night, day must put the matching list's second material on the second
        // renderer, the same instance, and show the lamp only at night.
        foreach (bool night in new[] { false, true, false })
        {
            Game.Do("click MaterialReplace " + (night ? "ChangeToNight" : "ChangeToDay"));
            Assert.Same((night ? m.nightMaterialList : m.dayMaterialList)[1], m.mapRendererList[1].material);
            Assert.Equal(night, lamp.gameObject.activeSelf);
        }
    }

    [Fact]
    public void StationDoorOpens()
    {
        StationDoor s = Open<StationDoor>("StationDoor");
        Game.Do("enter StationDoor Bus", "wait 0.5");
        Assert.All(s.doors, d => Assert.Equal(d.showPosition, ((RectTransform)d.transform).anchoredPosition));
    }

    [Fact]
    public void PropsSettle()
    {
        RoadPoint p = null;
        System.Action touch = null;
        // The handler removes itself, so it runs once, and p must already be set when Open
        // returns. It fires a trigger between RoadPoint0 and RoadPoint1 during the load.
        Engine.onFrame += touch = () =>
        {
            Engine.onFrame -= touch;
            p = Game.Get<RoadPoint>("RoadPoint0");
            Engine.Trigger(p.gameObject, GameObject.Find("RoadPoint1"), true);
        };
        RandomStopPosition r = Open<RandomStopPosition>("StopPoints");
        // After that trigger, RoadPoint0 links to RoadPoint2, no RoadPoint component remains, and
        // every stop point slot is null.
        Assert.Equal("RoadPoint2", p.next.name);
        Assert.Null(Object.FindObjectOfType<RoadPoint>());
        Assert.NotNull(GameObject.Find("CarStartPoint"));
        Assert.All(r.stopPoints, s => Assert.True(s == null));
        Assert.Equal("Bus", Game.Get<Transform>("BusSign").parent.name);
        Animator a = Game.Get<Animator>("Police");
        Assert.True(a.transform.parent.name == "Crossing" && a.state == "Police");
        Transform hand = Game.Get<Transform>("RightHand");
        // Moving the rotated hand to (1,2,3) must set the right-hand IK goal to that position and
        // that rotation, with rotation weight 1.
        hand.rotation = Quaternion.Euler(0, 90, 0);
        Game.Do("move RightHand 1 2 3");
        Assert.Equal(new Vector3(1, 2, 3), a.ikPositions[AvatarIKGoal.RightHand]);
        Assert.Equal((1f, hand.rotation), (a.ikRotationWeights[AvatarIKGoal.RightHand], a.ikRotations[AvatarIKGoal.RightHand]));
    }

    [Fact]
    public void ColorDoorCycles()
    {
        Material m = Open<Renderer>("ColorDoor").material;
        string s = "";
        // After a 2.2 s delay and a mouse input, the color is sampled 110 times every 0.02 s. Each
        // sample equal to half-strength red, green or yellow appends its index, so the match needs
        // red, green, yellow and then red again.
        Game.Do("wait 2.2", "mouse");
        for (int i = 0; i < 110; i++)
        {
            Game.Do("wait 0.02");
            int k = System.Array.FindIndex(new[] { Color.red, Color.green, Color.yellow }, c => m.color == c * 0.5f);
            if (k >= 0) s += k;
        }
        Assert.Matches("0+1+2+0", s);
    }
}
