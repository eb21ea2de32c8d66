namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using UnityEngine;

  /// <summary>
  /// 搜索好友面板
  /// </summary>
  public sealed class SearchFriendPanel : BhvrViewBase<SearchFriendPanel, UISystem.SearchFriendBhvr>
  {
    /// <summary>
    /// 搜索的字符串
    /// </summary>
    private string searchString = "";

    /// <summary>
    /// 是否正在搜索
    /// </summary>
    public bool isSearching = false;

    /// <summary>
    /// 搜索的用户的Uid
    /// </summary>
    public uint searchedPlayerId;
  }
} // namespace Gameplay
