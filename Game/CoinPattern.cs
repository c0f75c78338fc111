/*
 * Holds one coin pattern as a fixed array of eight bytes.
 */
using UnityEngine;

public class CoinPattern
{
    public byte[] blocks = new byte[8];
}
