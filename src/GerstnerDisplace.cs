/*
 * Adds no members; it needs a WaterBase component and also runs in edit mode.
 */
using UnityEngine;

[RequireComponent(typeof(WaterBase))]
[ExecuteInEditMode]
public class GerstnerDisplace : Displace
{
}
