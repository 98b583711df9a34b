/*
 * Part of the NetworkSession singleton: it declares the disconnect reason codes and applies
 * push-alarm setting changes. When the socket is connected and IsLogin is true, it sends a
 * register or unregister call at once. Otherwise it stores the wanted state and device id and sets
 * bUpdatePushStateOnLogin, so the change stays pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace LordeTec
{
    public sealed partial class NetworkSession : MonoSingleton<NetworkSession>, NetworkSocketManager
    {
        private enum DisconnectReason
        {
            /// <summary>
            /// The members start at 1, so eSessionFull is 2 and KR_SHUTDOWN is 23; no member equals
            /// 0, the default value.
            /// </summary>
            eDuplicateLogin = 1,
            eSessionFull,
            eServerShutdown,
            ePacketError,
            eFlowError,
            eEnterBackground,
            eVersionMismatch,
            eDisconnectBlocked,
            eInvalidSession,
            eSilentServerShutdown,
            eBanUser,
            eAbortLogin,
            eAccountMoved,
            eUnderMaintenance,
            DUPLICATE_LOGIN,
            VERSION_IS_OLD,
            DUPLICATE_ACCOUNT,
            KICK_PUNISH01,
            KICK_PUNISH02,
            AUTO_LOGOUT,
            USER_INIT,
            DUPLICATE_STATUS,
            KR_SHUTDOWN,
        }
        public static bool DisconnectBtnActive = true;

        // member Function

        private IEnumerator Reconnect()
        {
            yield return null;
        }

        public delegate void MemoryHackDetectDelegate(int hackidx);

        public void ChangePushAlarmSetting(bool enabled)
        {
            // Reuses pendingPushDeviceId, which may be null; when enabling on iPhone, that falls
            // back to the saved id.
            this.ChangePushAlarmState(enabled, this.pendingPushDeviceId);
        }

        public void ChangePushAlarmState(bool enabled, string deviceid)
        {
            if (enabled && Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // An empty id is replaced by the one saved under iOS_Push_Deviceid, and a
                // non-empty one overwrites the saved value.
                if (string.IsNullOrEmpty(deviceid))
                {
                    deviceid = PlayerPrefsX.GetString("iOS_Push_Deviceid");
                }
                else
                {
                    PlayerPrefsX.SetString("iOS_Push_Deviceid", deviceid);
                }
            }

            // check already connected
            bool bConnected = (this.networkSocket != null && this.networkSocket.IsConnected);
            if (bConnected && this.IsLogin)
            {
                // connected : send packet to server
                if (enabled)
                {
                    this.On_rq_register_push(deviceid);
                }
                else
                {
                    this.On_rq_unregister_push();
                }
                // Cleared here because this branch has sent the change; only the else branch sets
                // it.
                this.bUpdatePushStateOnLogin = false;
            }
            else
            {
                // not connected : wait until reconnect
                this.bPendingPushEnabled = enabled;
                this.pendingPushDeviceId = deviceid;
                this.bUpdatePushStateOnLogin = true;
                LogFile.Write(string.Format("ChangePushAlarmState: queued to send on connect\n"));
            }
        }
    }

}
