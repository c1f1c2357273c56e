/*
 * Behaves exactly like WaveRound, with nothing added or changed.
 */
using UnityEngine;

public class WaveRound2: WaveRound
{
}
