using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Adds no behaviour of its own; Start and Update are empty.
/// </summary>
public class OpponentAICar : OpponentAI
{
    private void Start()
    {
    }


    // Update is called once per frame
    private void Update()
    {

    }
}
