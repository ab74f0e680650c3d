/*
 * Axis and comparison-direction choices that RotaInHideGa reads as ve and myCompare.
 */
using UnityEngine;

public enum VecEnum
{
    X,
    Y,
    Z

}

public enum BigOrSmallEnum
{
    Big,
    Small
}
