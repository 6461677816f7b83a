/*
 * Two selector enums: power value tiers, and whether generated calls are items or powers.
 */
using UnityEngine;

public enum PowerValuer
{
    w200,
    w500,
    w1000
}
public enum CallsType
    {
        items,
        powers
    }
