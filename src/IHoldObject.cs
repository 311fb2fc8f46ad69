/*
 * Declares something that tries to hold a rigidbody, reports the outcome as a bool, and lists the
 * bodies it holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IHoldObject
{
    bool Hold(Rigidbody held);
    IEnumerable<Rigidbody> Held { get; }
}
