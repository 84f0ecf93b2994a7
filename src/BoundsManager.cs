/*
 * Publishes the last-awakened instance statically and holds a main BoundsCollision plus a list of
 * others.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoundsManager : MonoBehaviour
{
    public static BoundsManager instance;
    public BoundsCollision main;
    public List<BoundsCollision> boundObjs;
    void Awake()
    {
        instance = this;
    }
    void Update()
    {
    }
}
