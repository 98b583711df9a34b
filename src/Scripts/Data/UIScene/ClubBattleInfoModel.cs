/*
 * Builds one Textures holder and one id per configured club battle event image and starts a
 * local-cache download into each holder. With a count of 0, DoesClubBattleEventImageExist is false
 * and both lists stay empty.
 */
using UnityEngine;
using LordeTec;

public class ClubBattleInfoModel
{
    public bool DoesClubBattleEventImageExist;
    public BetterList<Textures> ClubBattleEventTextures = new BetterList<Textures>();
    public BetterList<int> ClubBattleEventTexturesID = new BetterList<int>();

    public ClubBattleInfoModel()
    {
        int count = PAM.Instant.GetClubBattleEventImageCount();

        DoesClubBattleEventImageExist = count > 0;

        if (DoesClubBattleEventImageExist == false)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            ClubBattleEventTextures.Add(new Textures());
            // The ids are 30000000 plus the index, so the second image gets 30000001.
            // FinishedImageDownload compares against the first id only.
            ClubBattleEventTexturesID.Add(30000000 + i);
            MonoSingleton<NetData>.Instant.DownloadPictureLocalCache(PAM.Instant.GetClubBattleEventImage(),
                ClubBattleEventTextures[i],
                ClubBattleEventTexturesID[i]);
        }
    }
}
