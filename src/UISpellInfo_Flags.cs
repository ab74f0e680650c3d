/*
 * Combinable bit flags, e.g. Passive | InstantCast equals 3.
 */
using UnityEngine;
using System;


[Flags]
public enum UISpellInfo_Flags 
{
    Passive = 1<<0, 
    InstantCast = 1<<1, 
    PowerCostInPct = 1<<2
}
