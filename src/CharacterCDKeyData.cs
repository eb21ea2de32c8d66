using System;

/// <summary>
/// Character cD key data.
/// </summary>
public class CharacterCDKeyData : ObNPMemberBase
{
    #region 错误次数限制

    /// <summary>
    /// 允许的错误次数
    /// </summary>
    static public int TRY_COUNT = 5;
    string _fileName = Gameplay.StringTable.ays(533);
    int mTryTimes = TRY_COUNT;
    public int RestTryTimes
    {
        get
        {
            return this.mTryTimes;
        }
    }
    /// <summary>
    /// Moment when the lockout ends; while the count is above zero it only marks the next reset.
    /// </summary>
    DateTime mRecordTime;

    /// <summary>
    /// 错误一次
    /// </summary>
    public void ErrorTry()
    {
        // Once the count reaches zero further failures do not lower it, but the state is still
        // written to the file below.
        if (this.mTryTimes > 0)
        {
            this.mTryTimes--;
            if (this.mTryTimes <= 0)
            {
                // Reaching zero starts a 24-hour lockout from now.
                this.mRecordTime = System.DateTime.Now + new TimeSpan(24, 0, 0);
            }
        }
        LocalFileUtil.WriteLockTimeTicksToFile(this.mTryTimes, this.mRecordTime.Ticks, GameUpdate.UpdateFileUtil.CalcLocalConfigFileFullPath(string.Empty), this._fileName);
    }

    /// <summary>
    /// 24小时后重置错误次数
    /// </summary>
    public void Tick()
    {
        if (DateTime.Now >= this.mRecordTime)
        {
            this.mRecordTime = System.DateTime.Now + new TimeSpan(24, 0, 0);
            this.mTryTimes = TRY_COUNT;
        }
    }

    public void Init()
    {
        // The stored ticks are read as element 0 and the remaining count as element 1.
        long[] array = LocalFileUtil.ReadLockTimeTicks(GameUpdate.UpdateFileUtil.CalcLocalConfigFileFullPath(string.Empty), this._fileName);
        this.mRecordTime = new System.DateTime(array[0]);
        if (System.DateTime.Now < this.mRecordTime)
        {
            // A stored count of zero is read as a full count, even while the lockout time has not
            // yet passed.
            this.mTryTimes = (((int)array[1] == 0) ? CharacterCDKeyData.TRY_COUNT : ((int)array[1]));
        }
        else
        {
            this.mTryTimes = CharacterCDKeyData.TRY_COUNT;
        }
        RegisterReplies();
    }
    #endregion

    static bool sRepliesRegistered;

    /// <summary>
    /// Registers, once for all characters, the answers to a key sent: PlayerRankInfoPacket when the
    /// key was taken (its gift comes as a mail), a CDKey error code when it was refused.
    /// </summary>
    static void RegisterReplies()
    {
        if (sRepliesRegistered)
        {
            return;
        }
        sRepliesRegistered = true;
        NetworkDispatcher.GetInstance().Register<Gameplay.PlayerRankInfoPacket>(p => Gameplay.BehaviourLocator<Gameplay.CDKeyPanel, CDKeyBhvr>.GetInstance().OnKeyTaken());
        NetworkDispatcher.GetInstance().Register<Gameplay.S2CMessage02>(OnError);
    }

    /// <summary>
    /// A refused key counts as a wrong try.
    /// </summary>
    static void OnError(Gameplay.S2CMessage02 packet)
    {
        CharacterCDKeyData data = Gameplay.GameContext<CharacterCDKeyData>.instance;
        if (data != null && packet.Index >= (ushort)EErrorCode.E_ECode_CDKey_SysLimit && packet.Index <= (ushort)EErrorCode.E_ECode_CDKey_Time)
        {
            data.ErrorTry();
        }
    }
}
