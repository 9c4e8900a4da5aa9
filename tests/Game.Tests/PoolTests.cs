/*
 * Checks the object pool that a scene builds on load: it starts full of inactive objects, hands
 * one out activated at the given place, takes it back on release, reuses it and grows when every
 * copy is busy. Loading CharacterSelect creates PoolManager.instance and its Effects child.
 * InstantiatePooled activates an object and DestroyPooled returns it under Effects. Loading
 * another scene destroys the pool along with every object it handed out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests : TestHost
{
    [Fact]
    public void AProfileFillsThePoolWhoseObjectsAreReusedAndToldWhenTheyComeAndGo()
    {
        Scenes.Boot();
        // There is no pool before a scene with a pool profile loads, so the instance is only read
        // after LoadSceneNow.
        Assert.True(PoolManager.instance == null);
        PermanentGameProperties.instance.SetValue("mode", "SHOOTOUT", false);
        PermanentGameProperties.instance.InitializeMenuDevice(new InControl.InputDevice("Keyboard", InControl.InputDeviceClass.Keyboard));
        EngineHost.LoadSceneNow("CharacterSelect");
        PoolManager pool = PoolManager.instance;
        Transform effects = pool.transform.FindChild("Effects");
        // The profile's entries add up to 28 objects under Effects, and every one starts inactive.
        Assert.Equal(4 + 4 + 8 + 8 + 4, effects.childCount);
        Assert.DoesNotContain(effects.GetComponentsInChildren<PooledObject>(true), p => p.gameObject.activeSelf);

        GameObject bubble = pool.InstantiatePooled("Bubble", new Vector3(5, 6, 0), Quaternion.identity);
        Assert.True(bubble.activeSelf);
        Assert.Equal(new Vector3(5, 6, 0), bubble.transform.position);
        Assert.Equal(Color.black, bubble.GetComponent<tk2dSprite>().color);
        Assert.True(bubble.GetComponent<tk2dSpriteAnimator>().IsPlaying("Bubble"));

        // OnPoolDeactivate stops the bubble's tweens.
        float tweened = 0f;
        // The tween would take the value from 0 to 1 over half a second, so a value still at 0
        // after a full second shows that the release stopped it.
        LeanTween.value(bubble, v => tweened = v, 0f, 1f, 0.5f);
        var player = new GameObject("Player").transform;
        GameObject second = pool.InstantiatePooled("Bubble", Vector3.zero, Quaternion.identity, player);
        Assert.NotSame(bubble, second);
        Assert.Same(player, second.transform.parent);
        // DestroyPooled returns true only for an object the pool owns; a plain GameObject gets
        // false further down.
        Assert.True(pool.DestroyPooled(bubble));
        EngineHost.RunSeconds(1f);
        Assert.Equal(0f, tweened);
        Assert.False(bubble.activeSelf);
        Assert.Same(effects, bubble.transform.parent);
        // The released bubble is the first free one, so the next request reuses it rather than the
        // second.
        Assert.Same(bubble, pool.InstantiatePooled("Bubble", Vector3.zero, Quaternion.identity));

        // Four Pops are pooled: a fifth busy one makes the pool grow. An unregistered name throws.
        Assert.Equal(5, Enumerable.Range(0, 5).Select(i => pool.InstantiatePooled("Pop", Vector3.zero, Quaternion.identity)).Distinct().Count());
        var missing = Assert.Throws<UnityException>(() => pool.InstantiatePooled("Explosion", Vector3.zero, Quaternion.identity));
        Assert.Contains("Explosion hasn't been registered", missing.Message);
        Assert.False(pool.DestroyPooled(player.gameObject));

        // The pool is the scene's: it goes with it, and its objects with it.
        EngineHost.LoadSceneNow("LevelPresenter");
        EngineHost.RunFrames(2);
        // Unity's == reports destroyed objects as null, which is how the test sees that the pool
        // and the bubble went with the scene.
        Assert.True(pool == null && bubble == null);
    }
}
