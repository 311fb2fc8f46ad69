/*
 * Declares three alliance values: None, Red and Blue.
 */
using UnityEngine;

public enum AllianceColor {None,Red,Blue}
