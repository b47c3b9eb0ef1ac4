/*
 * Unit tests for the Acme helper library. They cover time formatting, a countdown driven by Host
 * frames, random strings, the Persistent holder that keeps one instance across scene loads,
 * find-or-create helpers, reparenting a child, and the ItemTest component that moves items in a
 * MerchantInventory on key presses. Each test moves the game forward with Host.Frame or
 * Host.Frames, sends input through Host.Key, and then asserts on the state the helpers leave
 * behind. Mark is the component type that the Persistent and BehaviourUtils tests add and look up.
 */
using Acme.Merchant;
using Acme.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static AcmeTests.AcmeAssets;
using Assert = Xunit.Assert;

namespace AcmeTests
{
    /// <summary>
    /// An empty component type with no behaviour of its own; the tests add it, find it and remove
    /// it as a marker.
    /// </summary>
    public class Mark : MonoBehaviour
    {
    }

    public class UtilsTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so Fresh from AcmeAssets runs
        /// once before every test here.
        /// </summary>
        public UtilsTests()
        {
            Fresh();
        }

        [Fact]
        public void FormatTimeShowsHoursMinutesSeconds()
        {
            // 3725 s is 1 h 2 min 5 s and shows as 01:02:05. 125 s has no hours, so only 02:05
            // remains. 5 s alone shows as 5s, and 0 gives null rather than a string.
            Assert.Equal("01:02:05", LongUtils.FormatTime(3725));
            Assert.Equal("02:05", LongUtils.FormatTime(125));
            Assert.Equal("5s", LongUtils.FormatTime(5));
            Assert.Null(LongUtils.FormatTime(0));
        }

        [Fact]
        public void CountdownRunsOnRealTime()
        {
            var countdown = new Countdown(1);
            Host.Frames(10);
            countdown.Reset();
            // Reset after 10 frames restarts the full second, so those 10 frames do not count. 25
            // frames later about 0.5 s is left, which puts one Host frame at about 0.02 s.
            Host.Frames(25);
            Assert.InRange(countdown.Remains(), 0.49f, 0.51f);
            Assert.False(countdown.Finished());
            // 30 more frames are 0.6 s against the 0.5 s still left, and Remains stops at 0 rather
            // than going negative.
            Host.Frames(30);
            Assert.Equal(0f, countdown.Remains());
            Assert.True(countdown.Finished());
            countdown.Reset();
            // Finish right after a Reset ends the countdown at once, with no frames passing.
            countdown.Finish();
            Assert.True(countdown.Finished());
        }

        [Fact]
        public void StringRandomDrawsFromItsAlphabet()
        {
            var id = StringRandom.Get(500);
            Assert.Equal(500, id.Length);
            Assert.All(id, c => Assert.Contains(c, "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefjiklmnopqrstuvwxyz1234567890"));
        }

        [Fact]
        public void PersistentKeepsOneInstance()
        {
            var first = new GameObject("first").AddComponent<Persistent>();
            var second = new GameObject("second").AddComponent<Persistent>();
            // The second Persistent removes itself; Unity's == reports a destroyed object as null.
            Assert.True(second == null);
            // Add puts the new component on the object of the Persistent that survived, not on a
            // new object.
            var mark = Persistent.Add<Mark>();
            Assert.Same(first.gameObject, mark.gameObject);
            // The component is still found after a scene load, so the holder outlives the first
            // scene.
            SceneManager.LoadScene("Next");
            Host.Frame();
            Assert.Same(mark, Persistent.Get<Mark>());
            Persistent.Remove<Mark>();
            Assert.True(Persistent.Get<Mark>() == null);
        }

        [Fact]
        public void BehaviourUtilsFindOrCreate()
        {
            var root = new GameObject("root").transform;
            var made = BehaviourUtils.InstantiateIfNotExists<Mark>(root);
            Assert.Same(root, made.transform.parent);
            // A second call finds the existing Mark under root instead of making another, and the
            // name argument renames its object.
            Assert.Same(made, BehaviourUtils.InstantiateIfNotExists<Mark>(root, "named"));
            Assert.Equal("named", made.gameObject.name);

            // Creates an object named holder when none is found by GameObject.Find. The second
            // call returns the same component.
            var added = BehaviourUtils.GetOrAddComponentTo<Mark>("holder");
            Assert.Same(GameObject.Find("holder"), added.gameObject);
            Assert.Same(added, BehaviourUtils.GetOrAddComponentTo<Mark>("holder"));
        }

        [Fact]
        public void GameObjectHelperAddsChildInPlace()
        {
            var parent = new GameObject("parent") {layer = 5};
            var child = new GameObject("child");
            child.transform.localPosition = new Vector3(9, 9, 9);
            child.transform.localScale = new Vector3(2, 2, 2);
            // Add reparents the child and resets its local position and scale, so (9, 9, 9) and
            // scale 2 become zero and one. It also copies the parent's layer 5.
            parent.Add(child);
            Assert.Same(parent.transform, child.transform.parent);
            Assert.Equal(Vector3.zero, child.transform.localPosition);
            Assert.Equal(Vector3.one, child.transform.localScale);
            Assert.Equal(5, child.layer);
        }

        [Fact]
        public void ItemTestKeysGiveAndTake()
        {
            var container = Install();
            var inventory = container.Resolve<MerchantInventory>();
            var gems = inventory.Find("gems");
            var item = new GameObject("item").AddComponent<ItemTest>();
            // Fills the item's _product and _amount fields before injection, so the component
            // works with gems and an amount of 2.
            Widgets.Set(item, "_product", gems);
            Widgets.Set(item, "_amount", 2);
            container.InjectGameObject(item.gameObject);

            // Key A gives the 2 gems, raising the count to 2; key S takes them back to 0. Each
            // press needs a frame to take effect.
            Host.Key(KeyCode.A);
            Host.Frame();
            Assert.Equal(2, inventory.Count(gems));
            Host.Key(KeyCode.S);
            Host.Frame();
            Assert.Equal(0, inventory.Count(gems));
        }
    }
}
