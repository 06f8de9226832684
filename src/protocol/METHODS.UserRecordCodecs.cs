/*
 * Converts a range of user, social, broadcast, activity, log and GM records to and from a flat
 * field sequence. Each _Write method pushes a record's fields into an InStream with typed Write
 * calls. Each matching _Read method creates a new object and pulls the same fields back out of an
 * OutStream in the same order. These methods write no field names, tags or per-record lengths, so
 * position alone decides which bytes belong to which field, and any change to one method of a pair
 * has to be mirrored in the other. Enum fields and nested collections are passed to
 * Enum*_Read/_Write and *_List_Read/_Write helpers at their place in the sequence, so those calls
 * are part of the layout too.
 */
using VirtualWorld;

namespace protocol {



 public partial class METHODS {
/** 用户角色信息 */
public static void PtCntUserRoleInfo_Read(OutStream os, out PtCntUserRoleInfo v) {
	// The out parameter gets a new instance before anything is read, so every field below is
	// filled from the stream rather than kept from an earlier object. The read order is the record
	// layout: reading Gender before CreateTime, for example, would misalign that field and every
	// field after it.
	v = new PtCntUserRoleInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.CreateTime = os.ReadString();                              /* 角色创建时间 */
	v.Gender = os.ReadByte();                                    /* 性别(1男,2女) */
	v.Icon = os.ReadString();                                    /* 角色头像 */
	v.C_MyInviteCode = os.ReadString();                          /* 我的邀请码 */
	v.MemberExpireTime = os.ReadString();                        /* 普通会员过期时间 */
	v.C_IsVip = os.ReadByte();                                   /* 是否vip用户(0不是,1是) */
	// The three currency counters Gold, Crystal and Marrow come next, in that order, each as an
	// int. Swapping two of them would not upset alignment, because all three have the same type,
	// but it would silently exchange the values.
	v.Gold = os.ReadInt();                                       /* 金钱 */
	v.Crystal = os.ReadInt();                                    /* 晶石 */
	v.Marrow = os.ReadInt();                                     /* 骨髓 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.Exp = os.ReadInt();                                        /* 当前经验 */
	// C_UpgradeExp comes straight after Exp and is read as its own int. Nothing here derives one
	// value from the other, so both are taken as sent.
	v.C_UpgradeExp = os.ReadInt();                               /* 待升级经验 */
	v.Honor = os.ReadInt();                                      /* 当前荣誉 */
	v.TuituSilverCup = os.ReadInt();                             /* 兔推英雄赛银杯 */
	v.TuituGoldCup = os.ReadInt();                               /* 兔推英雄赛金杯 */
	// The guild block runs ID, name, flag and post in a fixed order, with a string between the two
	// ints. InGuildPost is a single byte, so it is read with ReadByte even though the other guild
	// numbers are ints.
	v.InGuildID = os.ReadInt();                                  /* 所属公会ID */
	v.InGuildName = os.ReadString();                             /* 公会名 */
	v.InGuildFlag = os.ReadInt();                                /* 公会国旗ID */
	v.InGuildPost = os.ReadByte();                               /* 公会职务(1会员,2长老,3副会长,4会长) */
	// The seven nested collections follow the scalar fields. Each list reader is handed the same
	// os, so its position in this sequence is part of the format: goods, buildings, debris,
	// troops, magic, beasts, then tuitu.
	PtCntUserGoodsList_Read(os, out v.GoodsBag);                 /* 物品集合 */
	PtCntUserBuildList_Read(os, out v.BuildList);                /* 建筑集合 */
	PtCntUserDebrisList_Read(os, out v.DebrisList);              /* 杂物集合 */
	PtCntUserTroopList_Read(os, out v.TroopList);                /* 兵种集合 */
	PtCntUserMagicList_Read(os, out v.MagicList);                /* 魔法集合 */
	PtCntUserBeastList_Read(os, out v.BeastList);                /* 神兽集合 */
	// The tuitu collection is the last item read for a role record, so whatever follows in the
	// stream belongs to the next record or message.
	PtCntUserTuituList_Read(os, out v.TuituList);                /* 兔推集合 */
}
/** 用户个人信息 */
public static void PtCntUserSelfInfo_Write(InStream ins, PtCntUserSelfInfo v) {
	// The field order here is the contract with PtCntUserSelfInfo_Read. UserID is followed by the
	// invite-code and protection-start strings, then the protection duration as an int.
	ins.WriteInt(v.UserID);
	ins.WriteString(v.UsedInviteCode);
	ins.WriteString(v.ProtectStartTime);
	ins.WriteInt(v.ProtectHoldSeconds);
	// The three last-purchase times are written in 1, 2, 3 order as plain strings. Because they
	// share a type, exchanging two of them would still decode, but each value would land in the
	// wrong field.
	ins.WriteString(v.C_LastBuyTime4Protect1);
	ins.WriteString(v.C_LastBuyTime4Protect2);
	ins.WriteString(v.C_LastBuyTime4Protect3);
	ins.WriteString(v.UnlockGoods);
	// AddQueues is sent as one byte. Any count above a byte's range would not fit, since the value
	// goes out through WriteByte.
	ins.WriteByte(v.AddQueues);
	ins.WriteInt(v.UsedMaxBuildID);
	// NewGuidePos is the only short in this record and sits between two ints. Keeping WriteShort
	// here paired with ReadShort in the reader is what keeps GuildScore aligned.
	ins.WriteShort(v.NewGuidePos);
	ins.WriteInt(v.GuildScore);
}

/** 用户个人信息 */
public static void PtCntUserSelfInfo_Read(OutStream os, out PtCntUserSelfInfo v) {
	// The read sequence mirrors PtCntUserSelfInfo_Write call for call: int, string, string, int,
	// three strings, string, byte, int, short, int.
	v = new PtCntUserSelfInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.UsedInviteCode = os.ReadString();                          /* 已填写的邀请码(第三方登录后可以填写邀请码) */
	v.ProtectStartTime = os.ReadString();                        /* 免战牌起始时间 */
	v.ProtectHoldSeconds = os.ReadInt();                         /* 免战剩余时间(单位为秒) */
	v.C_LastBuyTime4Protect1 = os.ReadString();                  /* 最后一次购买1小时免战时间 */
	v.C_LastBuyTime4Protect2 = os.ReadString();                  /* 最后一次购买6小时免战时间 */
	v.C_LastBuyTime4Protect3 = os.ReadString();                  /* 最后一次购买24小时免战时间 */
	v.UnlockGoods = os.ReadString();                             /* 已解锁的物品 */
	v.AddQueues = os.ReadByte();                                 /* 已增加的队列数 */
	v.UsedMaxBuildID = os.ReadInt();                             /* 已使用的最大建筑ID */
	v.NewGuidePos = os.ReadShort();                              /* 新手引导位置 */
	v.GuildScore = os.ReadInt();                                 /* 公会帮贡 */
}
/** 用户注册信息表 */
public static void PtCntUserInfo_Write(InStream ins, PtCntUserInfo v) {
	// Seven fields are written, and the record starts and ends with an int: UserID first, Cash
	// last. The five strings in between go out in login-name, platform-key, registration-time,
	// email, identity-card order.
	ins.WriteInt(v.UserID);
	ins.WriteString(v.LoginName);
	ins.WriteString(v.PlatKey);
	ins.WriteString(v.RegTime);
	ins.WriteString(v.EMail);
	ins.WriteString(v.IdentityCard);
	ins.WriteInt(v.Cash);
}

/** 用户注册信息表 */
public static void PtCntUserInfo_Read(OutStream os, out PtCntUserInfo v) {
	// This reads back exactly the seven fields PtCntUserInfo_Write emits, in the same order, so
	// the Cash int is always the final value taken from the stream.
	v = new PtCntUserInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.LoginName = os.ReadString();                               /* 登录名 */
	v.PlatKey = os.ReadString();                                 /* 平台唯一码 */
	v.RegTime = os.ReadString();                                 /* 注册时间 */
	v.EMail = os.ReadString();                                   /* 邮箱 */
	v.IdentityCard = os.ReadString();                            /* 身份证号 */
	v.Cash = os.ReadInt();                                       /* 点券 */
}
/** 用户战报信息 */
public static void PtCntUserFightReportInfo_Write(InStream ins, PtCntUserFightReportInfo v) {
	// Unlike most records here, a fight report opens with a string (FightTime) rather than an ID.
	// A reader that expects an int first would misread this layout.
	ins.WriteString(v.FightTime);
	ins.WriteInt(v.RelatedUserID);
	ins.WriteString(v.RelatedRoleName);
	ins.WriteByte(v.RelatedGender);
	ins.WriteString(v.RelatedIcon);
	ins.WriteByte(v.RelatedLevel);
	// FightResult and FightBackState both go out as single bytes, so their values have to fit a
	// byte.
	ins.WriteByte(v.FightResult);
	ins.WriteInt(v.GainHonor);
	// The troop, magic and beast consumption entries are each sent as one opaque string. This
	// codec does not split or check their contents.
	ins.WriteString(v.TroopConsume);
	ins.WriteString(v.MagicConsume);
	ins.WriteString(v.AttachBeastConsume);
	ins.WriteString(v.VideoName);
	// The three loss amounts follow the video name as ints in gold, crystal, marrow order, which
	// matches the order of the same currencies in the role record.
	ins.WriteInt(v.GoldLoss);
	ins.WriteInt(v.CrystalLoss);
	ins.WriteInt(v.MarrowLoss);
	ins.WriteByte(v.FightBackState);
	ins.WriteString(v.LastFightBackTime);
}

/** 用户战报信息 */
public static void PtCntUserFightReportInfo_Read(OutStream os, out PtCntUserFightReportInfo v) {
	// The read order mirrors PtCntUserFightReportInfo_Write. LastFightBackTime is the final
	// string, so the record ends on a variable-length value.
	v = new PtCntUserFightReportInfo();
	v.FightTime = os.ReadString();                               /* 战斗时间 */
	v.RelatedUserID = os.ReadInt();                              /* 相关用户ID */
	v.RelatedRoleName = os.ReadString();                         /* 相关角色名 */
	v.RelatedGender = os.ReadByte();                             /* 相关角色性别 */
	v.RelatedIcon = os.ReadString();                             /* 相关角色头像 */
	v.RelatedLevel = os.ReadByte();                              /* 相关角色等级 */
	v.FightResult = os.ReadByte();                               /* 战斗结果 */
	v.GainHonor = os.ReadInt();                                  /* 获得荣誉 */
	v.TroopConsume = os.ReadString();                            /* 消耗兵种 */
	v.MagicConsume = os.ReadString();                            /* 消耗魔法 */
	v.AttachBeastConsume = os.ReadString();                      /* 挂件及神兽消耗 */
	v.VideoName = os.ReadString();                               /* 录像名 */
	v.GoldLoss = os.ReadInt();                                   /* 掠夺金钱 */
	v.CrystalLoss = os.ReadInt();                                /* 掠夺晶石 */
	v.MarrowLoss = os.ReadInt();                                 /* 掠夺骨髓 */
	v.FightBackState = os.ReadByte();                            /* 复仇状态 */
	v.LastFightBackTime = os.ReadString();                       /* 最后复仇时间 */
}
/** 用户游戏日志信息 */
public static void PtCntUserGameLogInfo_Write(InStream ins, PtCntUserGameLogInfo v) {
	// The log type is written through EnumGameLogType_Write rather than a primitive call, so how
	// wide it is on the stream is decided by that helper. The reader has to call
	// EnumGameLogType_Read at the same point.
	EnumGameLogType_Write(ins, v.LogType);
	ins.WriteInt(v.RelatedUserID);
	ins.WriteString(v.RelatedRoleName);
	ins.WriteByte(v.RelatedGender);
	ins.WriteString(v.RelatedIcon);
	ins.WriteByte(v.RelatedLevel);
	ins.WriteString(v.LogTime);
	// A second enum, the log context, is written between LogTime and LogParam. LogParam is then
	// written as a string and is not interpreted here.
	EnumGameLogContext_Write(ins, v.LogContext);
	ins.WriteString(v.LogParam);
	// Audited closes the record as a single byte.
	ins.WriteByte(v.Audited);
}

/** 用户游戏日志信息 */
public static void PtCntUserGameLogInfo_Read(OutStream os, out PtCntUserGameLogInfo v) {
	v = new PtCntUserGameLogInfo();
	// Both enum fields are filled through their helpers' out parameters at the same positions the
	// writer used: the type first, and the context after LogTime.
	EnumGameLogType_Read(os, out v.LogType);                     /* 日志类型 */
	v.RelatedUserID = os.ReadInt();                              /* 相关用户ID */
	v.RelatedRoleName = os.ReadString();                         /* 相关角色名 */
	v.RelatedGender = os.ReadByte();                             /* 相关角色性别 */
	v.RelatedIcon = os.ReadString();                             /* 相关角色头像 */
	v.RelatedLevel = os.ReadByte();                              /* 相关角色等级 */
	v.LogTime = os.ReadString();                                 /* 日志发生时间 */
	EnumGameLogContext_Read(os, out v.LogContext);               /* 日志内容 */
	v.LogParam = os.ReadString();                                /* 日志参数 */
	v.Audited = os.ReadByte();                                   /* 是否审核过 */
}
/** 用户关注好友信息 */
public static void PtCntUserFriendInfo_Write(InStream ins, PtCntUserFriendInfo v) {
	// The friend record writes the friend's ID and two strings describing when and how the friend
	// was added, then the same profile fields the role record carries (name, vip flag, membership
	// expiry, gender, icon, level).
	ins.WriteInt(v.FriendUserID);
	ins.WriteString(v.AddTime);
	ins.WriteString(v.AddSource);
	ins.WriteString(v.RoleName);
	ins.WriteByte(v.IsVip);
	ins.WriteString(v.MemberExpireTime);
	ins.WriteByte(v.Gender);
	ins.WriteString(v.Icon);
	ins.WriteByte(v.Level);
	// C_IsOnline is the last byte written, which makes this layout one field longer than the
	// otherwise similar PtOnlineUserInfo.
	ins.WriteByte(v.C_IsOnline);
}

/** 用户关注好友信息 */
public static void PtCntUserFriendInfo_Read(OutStream os, out PtCntUserFriendInfo v) {
	// The read order matches PtCntUserFriendInfo_Write field for field. The vip byte comes before
	// the expiry string, not after it as in the role record.
	v = new PtCntUserFriendInfo();
	v.FriendUserID = os.ReadInt();                               /* 好友用户ID */
	v.AddTime = os.ReadString();                                 /* 添加时间 */
	v.AddSource = os.ReadString();                               /* 添加来源 */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.IsVip = os.ReadByte();                                     /* 是否vip用户(0不是,1是) */
	v.MemberExpireTime = os.ReadString();                        /* 普通会员过期时间 */
	v.Gender = os.ReadByte();                                    /* 性别(1男,2女) */
	v.Icon = os.ReadString();                                    /* 角色头像 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.C_IsOnline = os.ReadByte();                                /* 是否在线 */
}
/** 用户短消息 */
public static void PtCntUserMessageInfo_Write(InStream ins, PtCntUserMessageInfo v) {
	// MessageID goes out as a long, while SendUserID is an int. The two ID widths differ, so
	// WriteLong and ReadLong must stay paired for this field.
	ins.WriteLong(v.MessageID);
	ins.WriteInt(v.SendUserID);
	ins.WriteString(v.SendRoleName);
	ins.WriteByte(v.SendGender);
	ins.WriteString(v.SendIcon);
	ins.WriteString(v.Context);
	ins.WriteString(v.SendTime);
	// The read and hold flags close the record as two separate bytes, each holding its own 0/1
	// value rather than sharing bits.
	ins.WriteByte(v.IsReaded);
	ins.WriteByte(v.IsHolded);
}

/** 用户短消息 */
public static void PtCntUserMessageInfo_Read(OutStream os, out PtCntUserMessageInfo v) {
	// Each call here corresponds one to one with PtCntUserMessageInfo_Write, starting with
	// ReadLong for the message ID.
	v = new PtCntUserMessageInfo();
	v.MessageID = os.ReadLong();                                 /* 短消息ID */
	v.SendUserID = os.ReadInt();                                 /* 发送用户ID */
	v.SendRoleName = os.ReadString();                            /* 发送角色名 */
	v.SendGender = os.ReadByte();                                /* 发送角色性别 */
	v.SendIcon = os.ReadString();                                /* 发送角色头像 */
	v.Context = os.ReadString();                                 /* 短消息内容 */
	v.SendTime = os.ReadString();                                /* 发送时间 */
	v.IsReaded = os.ReadByte();                                  /* 是否已读(0未读,1已读) */
	v.IsHolded = os.ReadByte();                                  /* 是否保留(0否,1是) */
}
/** 邮件附件信息 */
public static void PtCntUserMailAttachInfo_Write(InStream ins, PtCntUserMailAttachInfo v) {
	// AttachID is one byte, so a mail can only number attachments within a byte's range using this
	// field.
	ins.WriteByte(v.AttachID);
	ins.WriteInt(v.GoodsID);
	// UniqueID is a string, while GoodsID is an int. Both identify the item, and both are written,
	// in that order.
	ins.WriteString(v.UniqueID);
	ins.WriteInt(v.Num);
	ins.WriteString(v.ExpireTime);
	ins.WriteByte(v.IsTaked);
}

/** 邮件附件信息 */
public static void PtCntUserMailAttachInfo_Read(OutStream os, out PtCntUserMailAttachInfo v) {
	// This reads the six attachment fields in writer order. The final IsTaked byte marks where one
	// attachment ends in a list of them.
	v = new PtCntUserMailAttachInfo();
	v.AttachID = os.ReadByte();                                  /* 附件ID */
	v.GoodsID = os.ReadInt();                                    /* 物品ID */
	v.UniqueID = os.ReadString();                                /* 物品唯一码 */
	v.Num = os.ReadInt();                                        /* 物品数量 */
	v.ExpireTime = os.ReadString();                              /* 过期时间 */
	v.IsTaked = os.ReadByte();                                   /* 是否已提取(0否,1是) */
}
/** 用户邮件 */
public static void PtCntUserMailInfo_Write(InStream ins, PtCntUserMailInfo v) {
	// The mail record follows the message layout (long ID, sender fields), then adds Title before
	// Context and a HasAttach byte before SendTime.
	ins.WriteLong(v.MailID);
	ins.WriteInt(v.SendUserID);
	ins.WriteString(v.SendRoleName);
	ins.WriteByte(v.SendGender);
	ins.WriteString(v.SendIcon);
	ins.WriteString(v.Title);
	ins.WriteString(v.Context);
	// HasAttach is written like any other byte and does not decide whether the list follows.
	// PtCntUserMailAttachList_Write below is called for every mail, even when HasAttach is 0.
	ins.WriteByte(v.HasAttach);
	ins.WriteString(v.SendTime);
	ins.WriteByte(v.IsReaded);
	ins.WriteByte(v.IsHolded);
	// The attachment list is always the final part of a mail record, and it is written by the list
	// helper, which receives the same ins.
	PtCntUserMailAttachList_Write(ins, v.AttachList);
}

/** 用户邮件 */
public static void PtCntUserMailInfo_Read(OutStream os, out PtCntUserMailInfo v) {
	// The reader takes the fields in writer order, then always calls the attachment-list reader at
	// the end, whatever value HasAttach has.
	v = new PtCntUserMailInfo();
	v.MailID = os.ReadLong();                                    /* 邮件ID */
	v.SendUserID = os.ReadInt();                                 /* 发送用户ID */
	v.SendRoleName = os.ReadString();                            /* 发送角色名 */
	v.SendGender = os.ReadByte();                                /* 发送角色性别 */
	v.SendIcon = os.ReadString();                                /* 发送角色头像 */
	v.Title = os.ReadString();                                   /* 主题 */
	v.Context = os.ReadString();                                 /* 邮件内容 */
	v.HasAttach = os.ReadByte();                                 /* 是否附带附件(0无附件,1有附件) */
	v.SendTime = os.ReadString();                                /* 发送时间 */
	v.IsReaded = os.ReadByte();                                  /* 是否已读(0未读,1已读) */
	v.IsHolded = os.ReadByte();                                  /* 是否保留(0否,1是) */
	PtCntUserMailAttachList_Read(os, out v.AttachList);          /* 邮件附件集合 */
}
/** 发送邮件附件信息 */
public static void PtCntMailAttachSendInfo_Write(InStream ins, PtCntMailAttachSendInfo v) {
	// This send-side attachment is a three-field layout (GoodsID, UniqueID, Num). It has no
	// attachment number, expiry or taken flag, so it cannot be read with
	// PtCntUserMailAttachInfo_Read.
	ins.WriteInt(v.GoodsID);
	ins.WriteString(v.UniqueID);
	ins.WriteInt(v.Num);
}

/** 发送邮件附件信息 */
public static void PtCntMailAttachSendInfo_Read(OutStream os, out PtCntMailAttachSendInfo v) {
	// The reader consumes the same int, string, int sequence the writer emits.
	v = new PtCntMailAttachSendInfo();
	v.GoodsID = os.ReadInt();                                    /* 物品ID */
	v.UniqueID = os.ReadString();                                /* 物品唯一码 */
	v.Num = os.ReadInt();                                        /* 物品数量 */
}
/** 用户广播评论信息 */
public static void PtCntUserBroadCommentInfo_Write(InStream ins, PtCntUserBroadCommentInfo v) {
	// A comment record carries both its parent BroadID as a long and its own CommentID as an int.
	// The long comes first, so widening or narrowing either one shifts every field after it.
	ins.WriteLong(v.BroadID);
	ins.WriteInt(v.CommentID);
	ins.WriteInt(v.SendUserID);
	ins.WriteString(v.SendRoleName);
	ins.WriteByte(v.SendIsVip);
	ins.WriteString(v.SendMemberExpireTime);
	ins.WriteByte(v.SendGender);
	ins.WriteString(v.SendIcon);
	ins.WriteByte(v.SendLevel);
	// CommentContext is written after the sender's profile fields and before SendTime.
	ins.WriteString(v.CommentContext);
	ins.WriteString(v.SendTime);
	// State is the final byte of a comment.
	ins.WriteByte(v.State);
}

/** 用户广播评论信息 */
public static void PtCntUserBroadCommentInfo_Read(OutStream os, out PtCntUserBroadCommentInfo v) {
	// The order of these reads equals PtCntUserBroadCommentInfo_Write, from the long BroadID
	// through to the State byte.
	v = new PtCntUserBroadCommentInfo();
	v.BroadID = os.ReadLong();                                   /* 广播ID */
	v.CommentID = os.ReadInt();                                  /* 评论ID */
	v.SendUserID = os.ReadInt();                                 /* 发送用户ID */
	v.SendRoleName = os.ReadString();                            /* 发送角色名 */
	v.SendIsVip = os.ReadByte();                                 /* 发送角色是否vip用户(0不是,1是) */
	v.SendMemberExpireTime = os.ReadString();                    /* 发送角色普通会员过期时间 */
	v.SendGender = os.ReadByte();                                /* 发送角色性别 */
	v.SendIcon = os.ReadString();                                /* 发送角色头像 */
	v.SendLevel = os.ReadByte();                                 /* 发送角色当前等级 */
	v.CommentContext = os.ReadString();                          /* 评论内容 */
	v.SendTime = os.ReadString();                                /* 发送时间 */
	v.State = os.ReadByte();                                     /* 状态(0隐藏,1可见) */
}
/** 用户广播信息 */
public static void PtCntUserBroadInfo_Write(InStream ins, PtCntUserBroadInfo v) {
	// A broadcast record places LangType right after the long ID and before any sender field,
	// unlike the comment record, which has no language field.
	ins.WriteLong(v.BroadID);
	ins.WriteString(v.LangType);
	ins.WriteInt(v.SendUserID);
	ins.WriteString(v.SendRoleName);
	ins.WriteByte(v.SendIsVip);
	ins.WriteString(v.SendMemberExpireTime);
	ins.WriteByte(v.SendGender);
	ins.WriteString(v.SendIcon);
	ins.WriteByte(v.SendLevel);
	ins.WriteString(v.BroadContext);
	ins.WriteString(v.SendTime);
	ins.WriteByte(v.State);
	// StateChangeTime, SetTop and SetTopTime follow State as a string, byte, string group. This
	// codec does not link them, so each is written as it stands.
	ins.WriteString(v.StateChangeTime);
	ins.WriteByte(v.SetTop);
	ins.WriteString(v.SetTopTime);
	// C_CommentCount is the last field, an int written after all the strings.
	ins.WriteInt(v.C_CommentCount);
}

/** 用户广播信息 */
public static void PtCntUserBroadInfo_Read(OutStream os, out PtCntUserBroadInfo v) {
	// Reads match PtCntUserBroadInfo_Write one to one. The final ReadInt takes C_CommentCount, and
	// the reader does not compare it with any list of comments.
	v = new PtCntUserBroadInfo();
	v.BroadID = os.ReadLong();                                   /* 广播ID */
	v.LangType = os.ReadString();                                /* 语言类型 */
	v.SendUserID = os.ReadInt();                                 /* 发送用户ID */
	v.SendRoleName = os.ReadString();                            /* 发送角色名 */
	v.SendIsVip = os.ReadByte();                                 /* 发送角色是否vip用户(0不是,1是) */
	v.SendMemberExpireTime = os.ReadString();                    /* 发送角色普通会员过期时间 */
	v.SendGender = os.ReadByte();                                /* 发送角色性别 */
	v.SendIcon = os.ReadString();                                /* 发送角色头像 */
	v.SendLevel = os.ReadByte();                                 /* 发送角色当前等级 */
	v.BroadContext = os.ReadString();                            /* 广播内容 */
	v.SendTime = os.ReadString();                                /* 发送时间 */
	v.State = os.ReadByte();                                     /* 状态(0隐藏,1可见) */
	v.StateChangeTime = os.ReadString();                         /* 状态变更时间 */
	v.SetTop = os.ReadByte();                                    /* 是否置顶(0否,1是) */
	v.SetTopTime = os.ReadString();                              /* 置顶时间 */
	v.C_CommentCount = os.ReadInt();                             /* 评论数量 */
}
/** 搜索到的用户信息 */
public static void PtSearchedUserInfo_Write(InStream ins, PtSearchedUserInfo v) {
	// The searched-user record is six fields: ID, name, gender, icon, level, then the online byte.
	ins.WriteInt(v.UserID);
	ins.WriteString(v.RoleName);
	ins.WriteByte(v.Gender);
	ins.WriteString(v.Icon);
	ins.WriteByte(v.Level);
	ins.WriteByte(v.C_IsOnline);
}

/** 搜索到的用户信息 */
public static void PtSearchedUserInfo_Read(OutStream os, out PtSearchedUserInfo v) {
	// The reader mirrors PtSearchedUserInfo_Write, ending with the C_IsOnline byte.
	v = new PtSearchedUserInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.Gender = os.ReadByte();                                    /* 性别(1男,2女) */
	v.Icon = os.ReadString();                                    /* 角色头像 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.C_IsOnline = os.ReadByte();                                /* 是否在线 */
}
/** 在线用户信息 */
public static void PtOnlineUserInfo_Write(InStream ins, PtOnlineUserInfo v) {
	// This online-user layout has the same first five fields as the searched-user one but no
	// trailing online byte. The two records can't be decoded with each other's readers.
	ins.WriteInt(v.UserID);
	ins.WriteString(v.RoleName);
	ins.WriteByte(v.Gender);
	ins.WriteString(v.Icon);
	ins.WriteByte(v.Level);
}

/** 在线用户信息 */
public static void PtOnlineUserInfo_Read(OutStream os, out PtOnlineUserInfo v) {
	// Five reads match the five writes of PtOnlineUserInfo_Write, ending on Level.
	v = new PtOnlineUserInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.Gender = os.ReadByte();                                    /* 性别(1男,2女) */
	v.Icon = os.ReadString();                                    /* 角色头像 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
}
/** 用户排行榜信息 */
public static void PtUserRankInfo_Write(InStream ins, PtUserRankInfo v) {
	// The rank record opens and closes with rank numbers (RankNo first, LastRankNo last), with the
	// user profile and RankInt in between. All three rank values are ints.
	ins.WriteInt(v.RankNo);
	ins.WriteInt(v.UserID);
	ins.WriteString(v.RoleName);
	ins.WriteByte(v.Gender);
	ins.WriteString(v.Icon);
	ins.WriteByte(v.Level);
	ins.WriteInt(v.RankInt);
	ins.WriteInt(v.LastRankNo);
}

/** 用户排行榜信息 */
public static void PtUserRankInfo_Read(OutStream os, out PtUserRankInfo v) {
	// The reader takes RankNo before UserID, so swapping those two int reads would still decode,
	// but each value would end up in the other field.
	v = new PtUserRankInfo();
	v.RankNo = os.ReadInt();                                     /* 排名序号 */
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.Gender = os.ReadByte();                                    /* 性别(1男,2女) */
	v.Icon = os.ReadString();                                    /* 角色头像 */
	v.Level = os.ReadByte();                                     /* 角色等级 */
	v.RankInt = os.ReadInt();                                    /* 排行值 */
	v.LastRankNo = os.ReadInt();                                 /* 上次排名 */
}
/** 角色属性变化信息 */
public static void PtRolePropChangeInfo_Write(InStream ins, PtRolePropChangeInfo v) {
	// The property kind goes through the enum helper. The change amount follows as an int whose
	// sign is the direction: a decrease of 50 travels as the int -50, and no separate direction
	// field is written.
	EnumRoleProp_Write(ins, v.RoleProp);
	ins.WriteInt(v.AddedVal);
}

/** 角色属性变化信息 */
public static void PtRolePropChangeInfo_Read(OutStream os, out PtRolePropChangeInfo v) {
	// Two reads match the two writes: the enum first, then the int amount.
	v = new PtRolePropChangeInfo();
	EnumRoleProp_Read(os, out v.RoleProp);                       /* 角色属性类型 */
	v.AddedVal = os.ReadInt();                                   /* 变化值(正为添加,负为减少) */
}
/** 活动信息 */
public static void PtCntActivityInfo_Write(InStream ins, PtCntActivityInfo v) {
	// The activity record starts with an enum for its type, then the int ID. The two eligibility
	// flags NeedVip and NeedMember are separate bytes.
	EnumActivityType_Write(ins, v.ActivityType);
	ins.WriteInt(v.ActivityID);
	ins.WriteString(v.ActivityName);
	ins.WriteString(v.ActivityDescribe);
	ins.WriteString(v.ActivityStartTime);
	ins.WriteString(v.ActivityEndTime);
	ins.WriteByte(v.NeedVip);
	ins.WriteByte(v.NeedMember);
	ins.WriteString(v.CondDescribe);
	ins.WriteString(v.AwardDescribe);
	// ActiveParam goes out as a single string. Its format is not parsed by this codec.
	ins.WriteString(v.ActiveParam);
	ins.WriteByte(v.State);
}

/** 活动信息 */
public static void PtCntActivityInfo_Read(OutStream os, out PtCntActivityInfo v) {
	// The read order mirrors PtCntActivityInfo_Write, from the enum type through to the State
	// byte.
	v = new PtCntActivityInfo();
	EnumActivityType_Read(os, out v.ActivityType);               /* 活动类型 */
	v.ActivityID = os.ReadInt();                                 /* 活动ID */
	v.ActivityName = os.ReadString();                            /* 活动名称 */
	v.ActivityDescribe = os.ReadString();                        /* 活动描述 */
	v.ActivityStartTime = os.ReadString();                       /* 活动起始时间 */
	v.ActivityEndTime = os.ReadString();                         /* 活动结束时间 */
	v.NeedVip = os.ReadByte();                                   /* 是否需要VIP用户(0不需要,1需要) */
	v.NeedMember = os.ReadByte();                                /* 是否需要普通会员(0不需要,1需要) */
	v.CondDescribe = os.ReadString();                            /* 条件描述 */
	v.AwardDescribe = os.ReadString();                           /* 奖励描述 */
	v.ActiveParam = os.ReadString();                             /* 活动参数 */
	v.State = os.ReadByte();                                     /* 状态(0隐藏,1可见) */
}
/** 聊天记录信息 */
public static void PtChatRecordInfo_Write(InStream ins, PtChatRecordInfo v) {
	// The chat record is an int followed by four strings. Its ID field is spelled UserId here
	// rather than UserID.
	ins.WriteInt(v.UserId);
	ins.WriteString(v.UserName);
	ins.WriteString(v.LangType);
	ins.WriteString(v.RecordTime);
	ins.WriteString(v.RecordMsg);
}

/** 聊天记录信息 */
public static void PtChatRecordInfo_Read(OutStream os, out PtChatRecordInfo v) {
	// Five reads mirror the five writes of PtChatRecordInfo_Write.
	v = new PtChatRecordInfo();
	v.UserId = os.ReadInt();                                     /* 用户ID */
	v.UserName = os.ReadString();                                /* 角色名 */
	v.LangType = os.ReadString();                                /* 语言类型 */
	v.RecordTime = os.ReadString();                              /* 时间 */
	v.RecordMsg = os.ReadString();                               /* 消息 */
}
/** 推送消息信息 */
public static void PtPushNotifyInfo_Write(InStream ins, PtPushNotifyInfo v) {
	// The push record writes a long ID, then an int GmID, then four strings. ClientType is the
	// only byte and sits between ExpireTime and LangType.
	ins.WriteLong(v.ID);
	ins.WriteInt(v.GmID);
	ins.WriteString(v.PushTime);
	ins.WriteString(v.NotifyMsg);
	ins.WriteString(v.CmdOper);
	ins.WriteString(v.ExpireTime);
	ins.WriteByte(v.ClientType);
	ins.WriteString(v.LangType);
	ins.WriteString(v.FilterCond);
	// PushNum is written last as an int.
	ins.WriteInt(v.PushNum);
}

/** 推送消息信息 */
public static void PtPushNotifyInfo_Read(OutStream os, out PtPushNotifyInfo v) {
	// The reader follows PtPushNotifyInfo_Write exactly. FilterCond is read as a plain string,
	// just before the final PushNum.
	v = new PtPushNotifyInfo();
	v.ID = os.ReadLong();                                        /* 日志ID */
	v.GmID = os.ReadInt();                                       /* GM管理ID */
	v.PushTime = os.ReadString();                                /* 推送时间 */
	v.NotifyMsg = os.ReadString();                               /* 推送消息 */
	v.CmdOper = os.ReadString();                                 /* 指令操作 */
	v.ExpireTime = os.ReadString();                              /* 过期时间 */
	v.ClientType = os.ReadByte();                                /* 客户端类型 */
	v.LangType = os.ReadString();                                /* 接收的语言类型 */
	v.FilterCond = os.ReadString();                              /* 过滤条件 */
	v.PushNum = os.ReadInt();                                    /* 推送数量 */
}
/** 金币日志信息 */
public static void PtCashLogInfo_Write(InStream ins, PtCashLogInfo v) {
	// Cash-log entries carry both the change and the remaining balance as separate ints. For
	// example, a change of -30 leaving 70 is sent as -30 then 70, and this codec does not check
	// one against the other.
	ins.WriteLong(v.ID);
	ins.WriteInt(v.UserID);
	ins.WriteString(v.RoleName);
	ins.WriteByte(v.OperType);
	ins.WriteInt(v.MoneyChanged);
	ins.WriteInt(v.MoneyLeft);
	ins.WriteString(v.Remark);
	ins.WriteString(v.LogTime);
}

/** 金币日志信息 */
public static void PtCashLogInfo_Read(OutStream os, out PtCashLogInfo v) {
	// The reader takes the long ID, user fields, OperType byte, the two money ints, then Remark
	// and LogTime, matching the writer.
	v = new PtCashLogInfo();
	v.ID = os.ReadLong();                                        /* 日志ID */
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.RoleName = os.ReadString();                                /* 角色名 */
	v.OperType = os.ReadByte();                                  /* 操作类型 */
	v.MoneyChanged = os.ReadInt();                               /* 钱变化(+为添加,-为减少) */
	v.MoneyLeft = os.ReadInt();                                  /* 钱剩余 */
	v.Remark = os.ReadString();                                  /* 备注 */
	v.LogTime = os.ReadString();                                 /* 日志发生时间 */
}
/** GM用户物品信息 */
public static void PtGmUserGoodsInfo_Write(InStream ins, PtGmUserGoodsInfo v) {
	// In the GM goods record the goods class is an enum written between the name string and the
	// sort-order int, so the enum helper's width affects where C_SortOrder starts.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.GoodsID);
	ins.WriteString(v.UniqueID);
	ins.WriteInt(v.Num);
	ins.WriteString(v.ExpireTime);
	ins.WriteString(v.C_GoodsName);
	EnumGoodsClass_Write(ins, v.C_GoodsClass);
	ins.WriteInt(v.C_SortOrder);
	ins.WriteByte(v.C_HasExpired);
}

/** GM用户物品信息 */
public static void PtGmUserGoodsInfo_Read(OutStream os, out PtGmUserGoodsInfo v) {
	// The reads follow PtGmUserGoodsInfo_Write, including EnumGoodsClass_Read at the same
	// position. C_HasExpired is the closing byte.
	v = new PtGmUserGoodsInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.GoodsID = os.ReadInt();                                    /* 物品ID */
	v.UniqueID = os.ReadString();                                /* 物品唯一码 */
	v.Num = os.ReadInt();                                        /* 物品数量 */
	v.ExpireTime = os.ReadString();                              /* 过期时间 */
	v.C_GoodsName = os.ReadString();                             /* 物品名称 */
	EnumGoodsClass_Read(os, out v.C_GoodsClass);                 /* 物品类别 */
	v.C_SortOrder = os.ReadInt();                                /* 物品排序号 */
	v.C_HasExpired = os.ReadByte();                              /* 是否已过期(0否,1已过期) */
}
/** GM用户训练信息 */
public static void PtGmUserTrainInfo_Write(InStream ins, PtGmUserTrainInfo v) {
	// The training entry is the same shape as the practice entry below (four ints, string, byte,
	// string). Only the third int names a troop here and a magic item there.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.BuildID);
	ins.WriteInt(v.TroopItemID);
	ins.WriteInt(v.Num);
	ins.WriteString(v.TrnAddTime);
	ins.WriteByte(v.State);
	ins.WriteString(v.TrnStartTime);
}

/** GM用户训练信息 */
public static void PtGmUserTrainInfo_Read(OutStream os, out PtGmUserTrainInfo v) {
	// The reader mirrors PtGmUserTrainInfo_Write. The State byte sits between the two time
	// strings.
	v = new PtGmUserTrainInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.BuildID = os.ReadInt();                                    /* 建筑唯一ID */
	v.TroopItemID = os.ReadInt();                                /* 兵种唯一ID */
	v.Num = os.ReadInt();                                        /* 数量 */
	v.TrnAddTime = os.ReadString();                              /* 训练添加时间 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.TrnStartTime = os.ReadString();                            /* 训练开始时间 */
}
/** GM用户修炼信息 */
public static void PtGmUserPracticeInfo_Write(InStream ins, PtGmUserPracticeInfo v) {
	// The layout is identical to the training entry except that the third int is MagicItemID, so
	// the two could decode each other's bytes without error while meaning different things.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.BuildID);
	ins.WriteInt(v.MagicItemID);
	ins.WriteInt(v.Num);
	ins.WriteString(v.TrnAddTime);
	ins.WriteByte(v.State);
	ins.WriteString(v.TrnStartTime);
}

/** GM用户修炼信息 */
public static void PtGmUserPracticeInfo_Read(OutStream os, out PtGmUserPracticeInfo v) {
	// The reads follow PtGmUserPracticeInfo_Write field for field.
	v = new PtGmUserPracticeInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.BuildID = os.ReadInt();                                    /* 建筑唯一ID */
	v.MagicItemID = os.ReadInt();                                /* 魔法唯一ID */
	v.Num = os.ReadInt();                                        /* 数量 */
	v.TrnAddTime = os.ReadString();                              /* 训练添加时间 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.TrnStartTime = os.ReadString();                            /* 训练开始时间 */
}
/** GM用户建筑信息 */
public static void PtGmUserBuildInfo_Write(InStream ins, PtGmUserBuildInfo v) {
	// The building position is sent as two shorts, X before Y, so coordinates have to fit a
	// short's range.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.BuildID);
	ins.WriteString(v.C_BuildName);
	ins.WriteInt(v.BuildItemID);
	ins.WriteShort(v.PosX);
	ins.WriteShort(v.PosY);
	ins.WriteByte(v.Level);
	ins.WriteByte(v.State);
	ins.WriteString(v.UpdStartTime);
	// IsWreck, RescStoreNum and LastRescOutTime form the resource part of the building, written
	// after the upgrade start time.
	ins.WriteByte(v.IsWreck);
	ins.WriteInt(v.RescStoreNum);
	ins.WriteString(v.LastRescOutTime);
	// The building's training list is written first and its practice list second. Both nested
	// lists are always written, even when the building has neither.
	PtGmUserTrainList_Write(ins, v.TrainList);
	PtGmUserPracticeList_Write(ins, v.PracticeList);
}

/** GM用户建筑信息 */
public static void PtGmUserBuildInfo_Read(OutStream os, out PtGmUserBuildInfo v) {
	// The reader matches PtGmUserBuildInfo_Write, reading the positions with ReadShort and then
	// both nested lists in train, practice order.
	v = new PtGmUserBuildInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.BuildID = os.ReadInt();                                    /* 建筑唯一ID */
	v.C_BuildName = os.ReadString();                             /* 建筑名称 */
	v.BuildItemID = os.ReadInt();                                /* 建筑物品ID */
	v.PosX = os.ReadShort();                                     /* 位置X */
	v.PosY = os.ReadShort();                                     /* 位置Y */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.UpdStartTime = os.ReadString();                            /* 升级或建造或拆除开始时间 */
	v.IsWreck = os.ReadByte();                                   /* 是否已破坏(0否,1是) */
	v.RescStoreNum = os.ReadInt();                               /* 可储存资源数量 */
	v.LastRescOutTime = os.ReadString();                         /* 最后一次收取资源时间 */
	PtGmUserTrainList_Read(os, out v.TrainList);                 /* 兵种训练集合 */
	PtGmUserPracticeList_Read(os, out v.PracticeList);           /* 魔法修炼集合 */
}
/** GM用户杂物信息 */
public static void PtGmUserDebrisInfo_Write(InStream ins, PtGmUserDebrisInfo v) {
	// The debris record reuses the building's short X/Y pair but has no level field. State is
	// followed by two time strings.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.DebrisID);
	ins.WriteString(v.C_DebrisName);
	ins.WriteInt(v.DebrisItemID);
	ins.WriteShort(v.PosX);
	ins.WriteShort(v.PosY);
	ins.WriteByte(v.State);
	ins.WriteString(v.GenerateTime);
	ins.WriteString(v.CleanStartTime);
}

/** GM用户杂物信息 */
public static void PtGmUserDebrisInfo_Read(OutStream os, out PtGmUserDebrisInfo v) {
	// Reads mirror PtGmUserDebrisInfo_Write, ending with the clean-start time string.
	v = new PtGmUserDebrisInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.DebrisID = os.ReadInt();                                   /* 杂物唯一ID */
	v.C_DebrisName = os.ReadString();                            /* 杂物名称 */
	v.DebrisItemID = os.ReadInt();                               /* 杂物物品ID */
	v.PosX = os.ReadShort();                                     /* 位置X */
	v.PosY = os.ReadShort();                                     /* 位置Y */
	v.State = os.ReadByte();                                     /* 状态 */
	v.GenerateTime = os.ReadString();                            /* 杂物生成时间 */
	v.CleanStartTime = os.ReadString();                          /* 清理开始时间 */
}
/** GM用户兵种信息 */
public static void PtGmUserTroopInfo_Write(InStream ins, PtGmUserTroopInfo v) {
	// The troop entry and the magic entry below share one layout: three ints, two bytes, one
	// string.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.TroopItemID);
	ins.WriteInt(v.Num);
	ins.WriteByte(v.Level);
	ins.WriteByte(v.State);
	ins.WriteString(v.UpdStartTime);
}

/** GM用户兵种信息 */
public static void PtGmUserTroopInfo_Read(OutStream os, out PtGmUserTroopInfo v) {
	// This reads PtGmUserTroopInfo_Write's six fields in the same order.
	v = new PtGmUserTroopInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.TroopItemID = os.ReadInt();                                /* 兵种唯一ID */
	v.Num = os.ReadInt();                                        /* 数量 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.UpdStartTime = os.ReadString();                            /* 升级开始时间 */
}
/** GM用户魔法信息 */
public static void PtGmUserMagicInfo_Write(InStream ins, PtGmUserMagicInfo v) {
	// The layout is identical to the troop entry, with MagicItemID in place of TroopItemID.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.MagicItemID);
	ins.WriteInt(v.Num);
	ins.WriteByte(v.Level);
	ins.WriteByte(v.State);
	ins.WriteString(v.UpdStartTime);
}

/** GM用户魔法信息 */
public static void PtGmUserMagicInfo_Read(OutStream os, out PtGmUserMagicInfo v) {
	// The reader mirrors PtGmUserMagicInfo_Write.
	v = new PtGmUserMagicInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.MagicItemID = os.ReadInt();                                /* 魔法唯一ID */
	v.Num = os.ReadInt();                                        /* 数量 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.UpdStartTime = os.ReadString();                            /* 升级开始时间 */
}
/** GM用户神兽信息 */
public static void PtGmUserBeastInfo_Write(InStream ins, PtGmUserBeastInfo v) {
	// The beast record writes three ints, then five single bytes (type, quality, rarity, level,
	// max level), then the upgrade cost. Any of those five values above a byte's range would not
	// fit.
	ins.WriteInt(v.UserID);
	ins.WriteInt(v.BeastID);
	ins.WriteInt(v.BeastItemID);
	ins.WriteByte(v.C_BeastType);
	ins.WriteByte(v.Quality);
	ins.WriteByte(v.Rarity);
	ins.WriteByte(v.Level);
	ins.WriteByte(v.C_MaxLevel);
	ins.WriteInt(v.C_UpgradeMarrow);
	// The HP values go out as four ints followed by the time of the last HP calculation. This
	// codec only carries CurrHP and LastHPCalcTime and does not recompute HP from them.
	ins.WriteInt(v.InitHP);
	ins.WriteInt(v.C_BaseMaxHP);
	ins.WriteInt(v.C_MaxHP);
	ins.WriteInt(v.CurrHP);
	ins.WriteString(v.LastHPCalcTime);
	// The three attack values mirror the HP group (initial, base, current) but have no time field
	// after them.
	ins.WriteInt(v.InitAK);
	ins.WriteInt(v.C_BaseAK);
	ins.WriteInt(v.C_AK);
	ins.WriteString(v.GetTime);
	ins.WriteByte(v.State);
	ins.WriteString(v.StateChangeTime);
	// BindCages is the final int of the record.
	ins.WriteInt(v.BindCages);
}

/** GM用户神兽信息 */
public static void PtGmUserBeastInfo_Read(OutStream os, out PtGmUserBeastInfo v) {
	// The reads follow PtGmUserBeastInfo_Write one to one. The byte group has to stay five
	// ReadByte calls long, or every later HP and attack value shifts.
	v = new PtGmUserBeastInfo();
	v.UserID = os.ReadInt();                                     /* 用户ID */
	v.BeastID = os.ReadInt();                                    /* 神兽唯一ID */
	v.BeastItemID = os.ReadInt();                                /* 神兽种类 */
	v.C_BeastType = os.ReadByte();                               /* 神兽类型 */
	v.Quality = os.ReadByte();                                   /* 品质 */
	v.Rarity = os.ReadByte();                                    /* 稀有度 */
	v.Level = os.ReadByte();                                     /* 当前等级 */
	v.C_MaxLevel = os.ReadByte();                                /* 当前最大可升级等级 */
	v.C_UpgradeMarrow = os.ReadInt();                            /* 待升级所需骨髓 */
	v.InitHP = os.ReadInt();                                     /* 初始HP */
	v.C_BaseMaxHP = os.ReadInt();                                /* 正常状态下最大HP */
	v.C_MaxHP = os.ReadInt();                                    /* 最大HP */
	v.CurrHP = os.ReadInt();                                     /* 当前HP */
	v.LastHPCalcTime = os.ReadString();                          /* 最后计算HP时间 */
	v.InitAK = os.ReadInt();                                     /* 初始攻击力 */
	v.C_BaseAK = os.ReadInt();                                   /* 正常状态下攻击力 */
	v.C_AK = os.ReadInt();                                       /* 攻击力 */
	v.GetTime = os.ReadString();                                 /* 获得时间 */
	v.State = os.ReadByte();                                     /* 状态 */
	v.StateChangeTime = os.ReadString();                         /* 状态切换时间 */
	v.BindCages = os.ReadInt();                                  /* 被绑定的笼子数量 */
}
}
}
