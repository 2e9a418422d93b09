/*
 * Bit flags selecting top, center or bottom points, combinable bitwise.
 */
using UnityEngine;

namespace Invector
{
    [System.FlagsAttribute]
    public enum HitBarPoints { None = 0, Top = 1, Center = 2, Bottom = 4 }

}
