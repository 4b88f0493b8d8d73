using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngTarget : MonoBehaviour
{
    public EngTarget other;
    public List<Transform> kids = new List<Transform>();
    public Transform outside;
    int hidden = 1;
    public bool otherSetAtAwake;
    public List<string> log = new List<string>();

    void Awake() { otherSetAtAwake = other != null; hidden++; }
    public int Hidden { get { return hidden; } }
    void Later() { log.Add("later " + Time.time.ToString("F2")); }
    IEnumerator Co() { yield return new WaitForSeconds(0.5f); log.Add("co " + Time.time.ToString("F2")); yield return null; log.Add("co2"); }
}

public class EngineTests
{
    static EngTarget Make(string name)
    {
        return new GameObject(name).AddComponent<EngTarget>();
    }

    [Fact]
    public void DestroyedObjectEqualsNullAfterTheFrame()
    {
        EngineLoop.Reset();
        EngTarget t = Make("a");
        GameObject child = new GameObject("c");
        child.transform.parent = t.transform;
        Object.Destroy(t.gameObject);
        Assert.True(t != null);                 // still there until the frame ends
        EngineLoop.Step(0.05f);
        Assert.True(t == null);
        Assert.True(child == null);
        Assert.Null(GameObject.Find("a"));
    }

    [Fact]
    public void InstantiateCopiesTheTreeWithReferencesIntoTheCopy()
    {
        EngineLoop.Reset();
        Transform outside = new GameObject("out").transform;
        EngineLoop.BeginBuild();
        EngTarget a = Make("root");
        EngTarget b = Make("kid");
        b.transform.parent = a.transform;
        a.other = b;
        a.kids.Add(b.transform);
        a.outside = outside;
        EngineLoop.EndBuild(a.gameObject);

        EngTarget c = (EngTarget)Object.Instantiate(a);
        EngTarget cb = c.transform.GetChild(0).GetComponent<EngTarget>();
        Assert.Same(cb, c.other);
        Assert.Same(cb.transform, c.kids[0]);
        Assert.NotSame(a.kids, c.kids);
        Assert.Same(outside, c.outside);
        Assert.True(c.otherSetAtAwake);          // Awake after the fields were copied
        Assert.Equal(2, c.Hidden);               // private state starts fresh, not copied
        Assert.Equal("root(Clone)", c.name);
    }

    [Fact]
    public void InvokeAndCoroutinesFollowGameTime()
    {
        EngineLoop.Reset();
        EngTarget t = Make("t");
        t.Invoke("Later", 1f);
        t.StartCoroutine("Co");
        EngineLoop.RunFor(0.45f);
        Assert.Empty(t.log);
        EngineLoop.Step(0.05f);
        Assert.Equal(new[] { "co 0.50" }, t.log);
        t.StopCoroutine("Co");
        EngineLoop.RunFor(0.6f);
        Assert.Equal(new[] { "co 0.50", "later 1.00" }, t.log);

        t.log.Clear();
        t.StartCoroutine("Co");
        t.gameObject.SetActive(false);           // a deactivated object's coroutines stop
        t.gameObject.SetActive(true);
        EngineLoop.RunFor(1f);
        Assert.Empty(t.log);
    }
}
