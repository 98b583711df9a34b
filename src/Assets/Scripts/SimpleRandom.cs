/*
 * Linear congruential generator: each rand advances the state and returns its bits 16–30, giving 0
 * to 32767.
 */
using UnityEngine;

public class SimpleRandom
{
    long m_nextval;

    public SimpleRandom()
    {

    }

    public void seed(int seed)
    {
        m_nextval = seed;
    }

    public short rand()
    {
        m_nextval = (m_nextval * 0x0343fd) + 0x269ec3;
        return (short)((m_nextval >> 16) & 0x7fff);
    }
}
