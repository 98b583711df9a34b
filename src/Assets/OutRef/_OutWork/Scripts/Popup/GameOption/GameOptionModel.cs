/*
 * Lists the option kinds. In each enum END follows the last option, so its value is 4, the count
 * of options before it.
 */
using System;
using Object = UnityEngine.Object;

public sealed class GameOptionModel {
    #region BASIC_OPTION
    public enum BasicOption {
        BACK_MUSIC,
        GAME_SOUND,
        VIBRATION,
		AUTO_ROTATION,
        END
    };
    #endregion

    #region COMMUNITY_OPTION
    public enum CommunityOption {
        PUSH_ALRAM,
        NIGHT_PUSH,
        ADD_FRIEND,
        GAME_CHAT,
        END
    };
    #endregion
}
