/*
 * Pairs a cid with a handler. Do calls the handler with that cid and does nothing when no handler
 * is set; Clear resets cid to a constant-table value.
 */
namespace BaseData
{
    /// <summary>
    /// 异步获取数据后的回调
    /// </summary>
    public class OtherInfoCallbakCmd
    {


        public delegate void Handler(uint cid);
        public Handler handle;


        public uint cid;


        public void Do()
        {
            if (handle != null)
                handle(cid);
        }

        /// <summary>
        /// 回调命令管理器已处理无需清除
        /// </summary>
        public void Clear()
        {
            cid = (uint)Gameplay.ConstantTable.GetInt(11000);
        }
    }

}
