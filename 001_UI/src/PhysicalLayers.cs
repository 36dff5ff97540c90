/*
 * Resolves Unity layer indices for the Platform and Item layers by name.
 */
using UnityEngine;

public static class PhysicalLayers
{
    public static int Platform = LayerMask.NameToLayer( "Platform" );
    public static int Item = LayerMask.NameToLayer( "Item" );
}
