using System;

namespace protocol.BroadProto.ClientRequest
{
	/// <summary>
	/// 跟客户端链接相关的请求方法
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// 获取广播列表成功
		/// </summary>
		/// <param name="langType">语言类型</param>
		/// <param name="gettype">获取广播的类型</param>
		/// <param name="pageno">分页数：页码</param>
		/// <param name="totalpage">分页数：总页数</param>
		/// <param name="broadlist">广播列表</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_GetUserBroadListOK(System.String langType, byte gettype, byte pageno, byte totalpage, PtCntUserBroadList broadlist, System.Int32 sessionID);

		/// <summary>
		/// 获取广播列表失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="langType">语言类型</param>
		/// <param name="gettype">获取广播的类型</param>
		/// <param name="pageno">分页数：页码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_GetUserBroadListFail(PtKeyValueInfo errinfo, System.String langType, byte gettype, byte pageno, System.Int32 sessionID);

		/// <summary>
		/// 发送广播失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="langType">语言类型</param>
		/// <param name="broadContext">广播上下文直接</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_SendUserBroadFail(PtKeyValueInfo errinfo, System.String langType, System.String broadContext, System.Int32 sessionID);

		/// <summary>
		/// 发送广播OK
		/// </summary>
		/// <param name="userbroad">广播信息</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_SendUserBroadOK(PtCntUserBroadInfo userbroad, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播信息发生
		/// </summary>
		/// <param name="userbroad">广播信息</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneSendUserBroad(PtCntUserBroadInfo userbroad, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播有删除
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="deltime">删除时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneDelUserBroad(System.Int64 broadid, System.String deltime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播有屏蔽
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="shieldtime">屏蔽时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneShieldUserBroad(System.Int64 broadid, System.String shieldtime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播取消屏蔽
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="broadContext">广播上下文直接</param>
		/// <param name="shieldtime">屏蔽时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneUnShieldUserBroad(System.Int64 broadid, System.String broadContext, System.String shieldtime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播是置顶的
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="settoptime">设置置顶的时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneSetTopUserBroad(System.Int64 broadid, System.String settoptime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播是取消置顶的
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="settoptime">设置置顶的时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneUnsetTopUserBroad(System.Int64 broadid, System.String settoptime, System.Int32 sessionID);

		/// <summary>
		/// 评论用户广播失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="commentContext">评论上下文</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_CommentUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, System.String commentContext, System.Int32 sessionID);

		/// <summary>
		/// 评论用户广播OK
		/// </summary>
		/// <param name="broadcomment">评论消息</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_CommentUserBroadOK(PtCntUserBroadCommentInfo broadcomment, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播评论
		/// </summary>
		/// <param name="broadcomment">评论消息</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneCommentUserBroad(PtCntUserBroadCommentInfo broadcomment, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播评论有删除
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="commentid">用户自动增长的评论ID</param>
		/// <param name="deltime">删除时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneDelUserBroadComment(System.Int64 broadid, System.Int32 commentid, System.String deltime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播评论有屏蔽
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="commentid">用户自动增长的评论ID</param>
		/// <param name="shieldtime">屏蔽时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneShieldUserBroadComment(System.Int64 broadid, System.Int32 commentid, System.String shieldtime, System.Int32 sessionID);

		/// <summary>
		/// 有一条广播评论取消屏蔽
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="commentid">用户自动增长的评论ID</param>
		/// <param name="commentContext">评论上下文</param>
		/// <param name="shieldtime">屏蔽时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_HasOneUnShieldUserBroadComment(System.Int64 broadid, System.Int32 commentid, System.String commentContext, System.String shieldtime, System.Int32 sessionID);

		/// <summary>
		/// 获取广播评论成功
		/// </summary>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="pageno">分页数：页码</param>
		/// <param name="totalpage">分页数：总页数</param>
		/// <param name="commentlist">评论列表</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_GetUserBroadCommentOK(System.Int64 broadid, byte pageno, byte totalpage, PtCntUserBroadCommentList commentlist, System.Int32 sessionID);

		/// <summary>
		/// 获取广播评论失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="broadid">跟指定消息有关的广播消息编号</param>
		/// <param name="pageno">分页数：页码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_RS2C_GetUserBroadCommentFail(PtKeyValueInfo errinfo, System.Int64 broadid, byte pageno, System.Int32 sessionID);

	}
}
