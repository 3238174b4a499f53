/*
 * Transmitter colors numbered 0–9 in declared order, with None last at 10, so the default is
 * Purple.
 */
using BeauUtil;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Robo
{
    public enum TransmitterColor
    {
        Purple,
        Orange,
        Blue,
        Red,
        Green,
        Yellow,
        Teal,
        Magenta,
        Brown,
        Black,

        None
    }
}
