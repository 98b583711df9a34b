/*
 * Plain data holder for a character name, portrait texture, a rate and a current-turn guard flag.
 */
using UnityEngine;

namespace LordeTec
{
    public class FoulGuard
    {
        public string charName = null;
        public Texture2D portrait = null;		//영웅 초상화
        public int rate = 0;
        public bool currTurnguard = false;
    }
}
