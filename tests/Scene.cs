using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine and ends with nothing thrown by a script or logged as an error.</summary>
public class Scene : IDisposable
{
    protected Chase c;
    public Scene() { Engine.Reset(); }
    public void Dispose() => Assert.Empty(Engine.errors);

    /// <summary>The example's chase scene, with or without its police.</summary>
    protected Chase Build(bool police = false)
    {
        c = Chase.Build();
        c.police.SetActive(police);
        return c;
    }

    /// <summary>Keeps a body where it is (the stand-in moves no kinematic body).</summary>
    protected static Rigidbody Hold(GameObject go, Vector3 at)
    {
        go.transform.position = at;
        var rb = go.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        return rb;
    }

    protected static float Gap(Component a, Component b) => Vector3.Distance(a.transform.position, b.transform.position);
}
