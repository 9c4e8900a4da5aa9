// Stand-in for the A* Pathfinding Project: Seeker.StartPath calls back right away (synchronously,
// inside StartPath) with a straight path [start, end]; AstarPath has no graphs and scans nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        readonly List<object> claimers = new List<object>();

        public bool error { get; internal set; }

        public void Claim(object o)
        {
            if (o == null) throw new ArgumentNullException("o");
            if (claimers.Contains(o)) throw new ArgumentException("You have already claimed the path with that object (" + o + ")");
            claimers.Add(o);
        }

        public void Release(object o, bool silent = false)
        {
            if (o != null && claimers.Remove(o)) return;
            if (!silent) Debug.LogError("Path.Release: the path was not claimed by " + o);
        }
    }
}

public class Seeker : MonoBehaviour
{
    /// <summary>Called for every path this seeker completes, after the per-request callback.</summary>
    public Pathfinding.OnPathDelegate pathCallback;

    public Pathfinding.Path StartPath(Vector3 start, Vector3 end, Pathfinding.OnPathDelegate callback = null)
    {
        Pathfinding.Path p = new Pathfinding.Path();
        p.vectorPath.Add(start);
        p.vectorPath.Add(end);
        p.error = false;
        if (callback != null) callback(p);
        if (pathCallback != null) pathCallback(p);
        return p;
    }
}

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    void Awake() { active = this; }

    void OnDestroy() { if (active == this) active = null; }

    public void Scan() { }
}
