/*
 * Turns one server reply about buildings, debris and production timers into a typed callback.
 * Parse wraps the byte array in an OutStream, reads a short message number, and its switch picks
 * one __parse_ method. That method reads its fields from the same stream in a fixed order and
 * passes them, with the caller's sessionID, to the matching On_ method of IReceiveRequest. The
 * stream position is the only state that Parse and the parse methods share, so each method must
 * read exactly the fields the sender wrote, in the same order and with the same types. A number
 * the switch does not list makes Parse return false, and the receiver is not called.
 */
using VirtualWorld;

namespace protocol.BuildProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// Reads int buildID, int rescStoreNum, then string lastRescOutTime. The Resume parser
        /// below reads the identical layout, so only the message number (1070 or 1071) decides
        /// which callback runs.
        /// </summary>
        public static void __parse_LS2C_NotifyRescProducePause( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            // The order of these reads is the wire order. Swapping two of them would not fail here
            // but would hand each later field the wrong value.
            int buildID= os.ReadInt();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            receiver.On_LS2C_NotifyRescProducePause(buildID,rescStoreNum,lastRescOutTime, sessionID);
        }

        /// <summary>
        /// Same three fields as the pause notice, delivered to On_LS2C_NotifyRescProduceResume
        /// instead.
        /// </summary>
        public static void __parse_LS2C_NotifyRescProduceResume( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            receiver.On_LS2C_NotifyRescProduceResume(buildID,rescStoreNum,lastRescOutTime, sessionID);
        }

        /// <summary>
        /// Reads int, int, byte, string. The state byte sits between troopItemID and the start
        /// time, so reading it with a wider call would misalign the string that follows.
        /// </summary>
        public static void __parse_LS2C_NotifyTroopTrainPause( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int troopItemID= os.ReadInt();
            byte state= os.ReadByte();
            string trnStartTime= os.ReadString();
            receiver.On_LS2C_NotifyTroopTrainPause(buildID,troopItemID,state,trnStartTime, sessionID);
        }

        /// <summary>
        /// Same layout as the troop training pause. Only the callback differs.
        /// </summary>
        public static void __parse_LS2C_NotifyTroopTrainResume( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int troopItemID= os.ReadInt();
            byte state= os.ReadByte();
            string trnStartTime= os.ReadString();
            receiver.On_LS2C_NotifyTroopTrainResume(buildID,troopItemID,state,trnStartTime, sessionID);
        }

        /// <summary>
        /// Upgrade notices carry no building id, unlike the training notices above. The body starts
        /// with troopItemID, followed by the state byte and the start time string.
        /// </summary>
        public static void __parse_LS2C_NotifyTroopUpgradePause( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int troopItemID= os.ReadInt();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            receiver.On_LS2C_NotifyTroopUpgradePause(troopItemID,state,updStartTime, sessionID);
        }

        public static void __parse_LS2C_NotifyTroopUpgradeResume( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int troopItemID= os.ReadInt();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            receiver.On_LS2C_NotifyTroopUpgradeResume(troopItemID,state,updStartTime, sessionID);
        }

        /// <summary>
        /// Same field sequence as the troop training pause (int, int, byte, string), with
        /// magicItemID in place of troopItemID.
        /// </summary>
        public static void __parse_LS2C_NotifyMagicPracticePause( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int magicItemID= os.ReadInt();
            byte state= os.ReadByte();
            string trnStartTime= os.ReadString();
            receiver.On_LS2C_NotifyMagicPracticePause(buildID,magicItemID,state,trnStartTime, sessionID);
        }

        public static void __parse_LS2C_NotifyMagicPracticeResume( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int magicItemID= os.ReadInt();
            byte state= os.ReadByte();
            string trnStartTime= os.ReadString();
            receiver.On_LS2C_NotifyMagicPracticeResume(buildID,magicItemID,state,trnStartTime, sessionID);
        }

        /// <summary>
        /// Same layout as the troop upgrade notices: int item id, byte state, string start time,
        /// and no building id.
        /// </summary>
        public static void __parse_LS2C_NotifyMagicUpgradePause( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int magicItemID= os.ReadInt();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            receiver.On_LS2C_NotifyMagicUpgradePause(magicItemID,state,updStartTime, sessionID);
        }

        public static void __parse_LS2C_NotifyMagicUpgradeResume( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int magicItemID= os.ReadInt();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            receiver.On_LS2C_NotifyMagicUpgradeResume(magicItemID,state,updStartTime, sessionID);
        }

        /// <summary>
        /// Fail replies in this class read the PtKeyValueInfo error record through
        /// METHODS.PtKeyValueInfo_Read before any plain field. The building id is read from os only
        /// after that record, so the record's reader must leave os positioned at the id.
        /// </summary>
        public static void __parse_LS2C_BuildingConstructFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingConstructFail(errinfo,buildID, sessionID);
        }

        /// <summary>
        /// The widest build reply, with nine fields passed to the receiver in the order read.
        /// level, state and consumeRescType are single bytes, so they cover 0 to 255. Two time
        /// strings break up the ints, so every read must keep its exact type for the later ones to
        /// line up.
        /// </summary>
        public static void __parse_LS2C_BuildingConstructOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            byte level= os.ReadByte();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            byte consumeRescType= os.ReadByte();
            int consumeRescNum= os.ReadInt();
            int leftRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingConstructOK(buildID,level,state,updStartTime,rescStoreNum,lastRescOutTime,consumeRescType,consumeRescNum,leftRescNum, sessionID);
        }

        /// <summary>
        /// Same layout as the construct failure: error record, then buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingUpgradeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingUpgradeFail(errinfo,buildID, sessionID);
        }

        /// <summary>
        /// Like ConstructOK but without the level byte. The state byte follows buildID directly,
        /// and the remaining seven fields keep the same order.
        /// </summary>
        public static void __parse_LS2C_BuildingUpgradeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            byte state= os.ReadByte();
            string updStartTime= os.ReadString();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            byte consumeRescType= os.ReadByte();
            int consumeRescNum= os.ReadInt();
            int leftRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingUpgradeOK(buildID,state,updStartTime,rescStoreNum,lastRescOutTime,consumeRescType,consumeRescNum,leftRescNum, sessionID);
        }

        /// <summary>
        /// Error record, then buildID, the same shape as the other plain building failures.
        /// </summary>
        public static void __parse_LS2C_BuildingFinishFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingFinishFail(errinfo,buildID, sessionID);
        }

        /// <summary>
        /// Reads no start time string. After the resource store fields come three role fields:
        /// getExp as an int, roleLevel as a byte, roleExp as an int.
        /// </summary>
        public static void __parse_LS2C_BuildingFinishOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            byte level= os.ReadByte();
            byte state= os.ReadByte();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            int getExp= os.ReadInt();
            byte roleLevel= os.ReadByte();
            int roleExp= os.ReadInt();
            receiver.On_LS2C_BuildingFinishOK(buildID,level,state,rescStoreNum,lastRescOutTime,getExp,roleLevel,roleExp, sessionID);
        }

        /// <summary>
        /// Unlike most failures, this one carries a second int, gatherRescNum, after buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingGatherFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            int gatherRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingGatherFail(errinfo,buildID,gatherRescNum, sessionID);
        }

        /// <summary>
        /// Five fields, with the lastRescOutTime string between rescStoreNum and currRescNum.
        /// currRescNum is read last and passed last.
        /// </summary>
        public static void __parse_LS2C_BuildingGatherOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int gatherRescNum= os.ReadInt();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            int currRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingGatherOK(buildID,gatherRescNum,rescStoreNum,lastRescOutTime,currRescNum, sessionID);
        }

        /// <summary>
        /// After the error record and buildID come a byte resource type and an int amount, in that
        /// order.
        /// </summary>
        public static void __parse_LS2C_BuildingCancelFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            byte backRescType= os.ReadByte();
            int backRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingCancelFail(errinfo,buildID,backRescType,backRescNum, sessionID);
        }

        /// <summary>
        /// Reads buildID, the state byte, the store count and the time string. No resource refund
        /// fields are read in the success case.
        /// </summary>
        public static void __parse_LS2C_BuildingCancelOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            byte state= os.ReadByte();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            receiver.On_LS2C_BuildingCancelOK(buildID,state,rescStoreNum,lastRescOutTime, sessionID);
        }

        /// <summary>
        /// accelerateTime is read as a string, and consumeCashNum is an int read after it.
        /// </summary>
        public static void __parse_LS2C_BuildingAccelerateFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            string accelerateTime= os.ReadString();
            int consumeCashNum= os.ReadInt();
            receiver.On_LS2C_BuildingAccelerateFail(errinfo,buildID,accelerateTime,consumeCashNum, sessionID);
        }

        /// <summary>
        /// Same fields as FinishOK, with leftCashNum inserted after lastRescOutTime. The role
        /// fields (getExp, roleLevel, roleExp) therefore start one int later than in FinishOK.
        /// </summary>
        public static void __parse_LS2C_BuildingAccelerateOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            byte level= os.ReadByte();
            byte state= os.ReadByte();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            int leftCashNum= os.ReadInt();
            int getExp= os.ReadInt();
            byte roleLevel= os.ReadByte();
            int roleExp= os.ReadInt();
            receiver.On_LS2C_BuildingAccelerateOK(buildID,level,state,rescStoreNum,lastRescOutTime,leftCashNum,getExp,roleLevel,roleExp, sessionID);
        }

        /// <summary>
        /// The previous position is read as two shorts, so each coordinate is limited to
        /// -32768..32767.
        /// </summary>
        public static void __parse_LS2C_BuildingMoveFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            short oldPosX= os.ReadShort();
            short oldPosY= os.ReadShort();
            receiver.On_LS2C_BuildingMoveFail(errinfo,buildID,oldPosX,oldPosY, sessionID);
        }

        /// <summary>
        /// The body is only buildID. No position is read for a successful move.
        /// </summary>
        public static void __parse_LS2C_BuildingMoveOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingMoveOK(buildID, sessionID);
        }

        /// <summary>
        /// Error record, then buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingDestroyFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingDestroyFail(errinfo,buildID, sessionID);
        }

        /// <summary>
        /// The body is only buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingDestroyOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingDestroyOK(buildID, sessionID);
        }

        /// <summary>
        /// After buildID come a byte resource type and an int amount, read in that order.
        /// </summary>
        public static void __parse_LS2C_BuildingSellFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            byte getRescType= os.ReadByte();
            int getRescNum= os.ReadInt();
            receiver.On_LS2C_BuildingSellFail(errinfo,buildID,getRescType,getRescNum, sessionID);
        }

        /// <summary>
        /// The body is only buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingSellOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            receiver.On_LS2C_BuildingSellOK(buildID, sessionID);
        }

        /// <summary>
        /// Debris replies use the same patterns as the building replies, with an int debrisID in
        /// place of buildID.
        /// </summary>
        public static void __parse_LS2C_SetDebrisPosFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int debrisID= os.ReadInt();
            receiver.On_LS2C_SetDebrisPosFail(errinfo,debrisID, sessionID);
        }

        /// <summary>
        /// Returns the accepted position as two shorts, X before Y.
        /// </summary>
        public static void __parse_LS2C_SetDebrisPosOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int debrisID= os.ReadInt();
            short posX= os.ReadShort();
            short posY= os.ReadShort();
            receiver.On_LS2C_SetDebrisPosOK(debrisID,posX,posY, sessionID);
        }

        /// <summary>
        /// Error record, then debrisID.
        /// </summary>
        public static void __parse_LS2C_DebrisClearFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int debrisID= os.ReadInt();
            receiver.On_LS2C_DebrisClearFail(errinfo,debrisID, sessionID);
        }

        /// <summary>
        /// Reads debrisID, state byte, cleanStartTime string, consumeRescType byte, then the
        /// consumed and remaining amounts as two ints.
        /// </summary>
        public static void __parse_LS2C_DebrisClearOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int debrisID= os.ReadInt();
            byte state= os.ReadByte();
            string cleanStartTime= os.ReadString();
            byte consumeRescType= os.ReadByte();
            int consumeRescNum= os.ReadInt();
            int leftRescNum= os.ReadInt();
            receiver.On_LS2C_DebrisClearOK(debrisID,state,cleanStartTime,consumeRescType,consumeRescNum,leftRescNum, sessionID);
        }

        /// <summary>
        /// Error record, then debrisID.
        /// </summary>
        public static void __parse_LS2C_DebrisClearFinishFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int debrisID= os.ReadInt();
            receiver.On_LS2C_DebrisClearFinishFail(errinfo,debrisID, sessionID);
        }

        /// <summary>
        /// Six fields: debrisID, the cash gained and the cash left, then the role exp triple (int,
        /// byte, int).
        /// </summary>
        public static void __parse_LS2C_DebrisClearFinishOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int debrisID= os.ReadInt();
            int getCash= os.ReadInt();
            int leftCashNum= os.ReadInt();
            int getExp= os.ReadInt();
            byte roleLevel= os.ReadByte();
            int roleExp= os.ReadInt();
            receiver.On_LS2C_DebrisClearFinishOK(debrisID,getCash,leftCashNum,getExp,roleLevel,roleExp, sessionID);
        }

        /// <summary>
        /// Same trailing pair as the building cancel failure: byte resource type, then int amount.
        /// </summary>
        public static void __parse_LS2C_DebrisClearCancelFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int debrisID= os.ReadInt();
            byte backRescType= os.ReadByte();
            int backRescNum= os.ReadInt();
            receiver.On_LS2C_DebrisClearCancelFail(errinfo,debrisID,backRescType,backRescNum, sessionID);
        }

        /// <summary>
        /// Only debrisID and the state byte are read.
        /// </summary>
        public static void __parse_LS2C_DebrisClearCancelOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int debrisID= os.ReadInt();
            byte state= os.ReadByte();
            receiver.On_LS2C_DebrisClearCancelOK(debrisID,state, sessionID);
        }

        /// <summary>
        /// Same shape as the building accelerate failure, keyed by debrisID.
        /// </summary>
        public static void __parse_LS2C_DebrisClearAccelerateFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int debrisID= os.ReadInt();
            string accelerateTime= os.ReadString();
            int consumeCashNum= os.ReadInt();
            receiver.On_LS2C_DebrisClearAccelerateFail(errinfo,debrisID,accelerateTime,consumeCashNum, sessionID);
        }

        /// <summary>
        /// consumeCashNum comes before getCash and leftCashNum. The role exp triple follows, in the
        /// same order as in the other finish replies.
        /// </summary>
        public static void __parse_LS2C_DebrisClearAccelerateOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int debrisID= os.ReadInt();
            int consumeCashNum= os.ReadInt();
            int getCash= os.ReadInt();
            int leftCashNum= os.ReadInt();
            int getExp= os.ReadInt();
            byte roleLevel= os.ReadByte();
            int roleExp= os.ReadInt();
            receiver.On_LS2C_DebrisClearAccelerateOK(debrisID,consumeCashNum,getCash,leftCashNum,getExp,roleLevel,roleExp, sessionID);
        }

        /// <summary>
        /// The failure carries only the requested newBuildItemID, not the old one.
        /// </summary>
        public static void __parse_LS2C_BuildingModeSwitchFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            int newBuildItemID= os.ReadInt();
            receiver.On_LS2C_BuildingModeSwitchFail(errinfo,buildID,newBuildItemID, sessionID);
        }

        /// <summary>
        /// Reads the old item id before the new one. Passing them in the other order would swap
        /// them silently, since both are ints.
        /// </summary>
        public static void __parse_LS2C_BuildingModeSwitchOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int oldBuildItemID= os.ReadInt();
            int newBuildItemID= os.ReadInt();
            receiver.On_LS2C_BuildingModeSwitchOK(buildID,oldBuildItemID,newBuildItemID, sessionID);
        }

        /// <summary>
        /// The failure carries consumeCrystal and the current store state (count plus time string)
        /// after buildID.
        /// </summary>
        public static void __parse_LS2C_BuildingFillEnergyFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buildID= os.ReadInt();
            int consumeCrystal= os.ReadInt();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            receiver.On_LS2C_BuildingFillEnergyFail(errinfo,buildID,consumeCrystal,rescStoreNum,lastRescOutTime, sessionID);
        }

        /// <summary>
        /// Same as the failure's fields, with leftCrystalNum appended as a final int.
        /// </summary>
        public static void __parse_LS2C_BuildingFillEnergyOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buildID= os.ReadInt();
            int consumeCrystal= os.ReadInt();
            int rescStoreNum= os.ReadInt();
            string lastRescOutTime= os.ReadString();
            int leftCrystalNum= os.ReadInt();
            receiver.On_LS2C_BuildingFillEnergyOK(buildID,consumeCrystal,rescStoreNum,lastRescOutTime,leftCrystalNum, sessionID);
        }

        /// <summary>
        /// Returns true only after the matching parser has read its fields and called the receiver.
        /// The sessionID is never read from the stream; it is passed through untouched to every
        /// callback.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // A new OutStream is created on each call, so no read position carries over from an
            // earlier message.
            OutStream OS = new OutStream(stream);
            // The leading short selects the message. For example, a stream that starts with 1076
            // goes to __parse_LS2C_BuildingConstructOK, which reads buildID from the position
            // right after that short.
            short TypeOffset = OS.ReadShort();
            // Case values are not grouped by meaning. For example, troop upgrade notices use
            // 1138/1139 while troop training uses 1072/1073. Each case must call the parser whose
            // field order matches what the sender writes for that number.
            switch (TypeOffset)
            {
            case 1070:
               __parse_LS2C_NotifyRescProducePause( receiver,OS, sessionID );
               return true;
            case 1071:
               __parse_LS2C_NotifyRescProduceResume( receiver,OS, sessionID );
               return true;
            case 1072:
               __parse_LS2C_NotifyTroopTrainPause( receiver,OS, sessionID );
               return true;
            case 1073:
               __parse_LS2C_NotifyTroopTrainResume( receiver,OS, sessionID );
               return true;
            case 1075:
               __parse_LS2C_BuildingConstructFail( receiver,OS, sessionID );
               return true;
            case 1076:
               __parse_LS2C_BuildingConstructOK( receiver,OS, sessionID );
               return true;
            case 1085:
               __parse_LS2C_BuildingUpgradeFail( receiver,OS, sessionID );
               return true;
            case 1086:
               __parse_LS2C_BuildingUpgradeOK( receiver,OS, sessionID );
               return true;
            case 1088:
               __parse_LS2C_BuildingFinishFail( receiver,OS, sessionID );
               return true;
            case 1089:
               __parse_LS2C_BuildingFinishOK( receiver,OS, sessionID );
               return true;
            case 1092:
               __parse_LS2C_BuildingGatherFail( receiver,OS, sessionID );
               return true;
            case 1093:
               __parse_LS2C_BuildingGatherOK( receiver,OS, sessionID );
               return true;
            case 1095:
               __parse_LS2C_BuildingCancelFail( receiver,OS, sessionID );
               return true;
            case 1098:
               __parse_LS2C_BuildingCancelOK( receiver,OS, sessionID );
               return true;
            case 1102:
               __parse_LS2C_BuildingAccelerateFail( receiver,OS, sessionID );
               return true;
            case 1103:
               __parse_LS2C_BuildingAccelerateOK( receiver,OS, sessionID );
               return true;
            case 1105:
               __parse_LS2C_BuildingMoveFail( receiver,OS, sessionID );
               return true;
            case 1106:
               __parse_LS2C_BuildingMoveOK( receiver,OS, sessionID );
               return true;
            case 1117:
               __parse_LS2C_BuildingDestroyFail( receiver,OS, sessionID );
               return true;
            case 1120:
               __parse_LS2C_BuildingDestroyOK( receiver,OS, sessionID );
               return true;
            case 1138:
               __parse_LS2C_NotifyTroopUpgradePause( receiver,OS, sessionID );
               return true;
            case 1139:
               __parse_LS2C_NotifyTroopUpgradeResume( receiver,OS, sessionID );
               return true;
            case 1339:
               __parse_LS2C_SetDebrisPosFail( receiver,OS, sessionID );
               return true;
            case 1340:
               __parse_LS2C_SetDebrisPosOK( receiver,OS, sessionID );
               return true;
            case 1342:
               __parse_LS2C_DebrisClearFail( receiver,OS, sessionID );
               return true;
            case 1343:
               __parse_LS2C_DebrisClearOK( receiver,OS, sessionID );
               return true;
            case 1345:
               __parse_LS2C_DebrisClearFinishFail( receiver,OS, sessionID );
               return true;
            case 1346:
               __parse_LS2C_DebrisClearFinishOK( receiver,OS, sessionID );
               return true;
            case 1348:
               __parse_LS2C_DebrisClearCancelFail( receiver,OS, sessionID );
               return true;
            case 1349:
               __parse_LS2C_DebrisClearCancelOK( receiver,OS, sessionID );
               return true;
            case 1351:
               __parse_LS2C_DebrisClearAccelerateFail( receiver,OS, sessionID );
               return true;
            case 1352:
               __parse_LS2C_DebrisClearAccelerateOK( receiver,OS, sessionID );
               return true;
            case 1376:
               __parse_LS2C_BuildingSellFail( receiver,OS, sessionID );
               return true;
            case 1377:
               __parse_LS2C_BuildingSellOK( receiver,OS, sessionID );
               return true;
            case 1403:
               __parse_LS2C_NotifyMagicPracticePause( receiver,OS, sessionID );
               return true;
            case 1404:
               __parse_LS2C_NotifyMagicPracticeResume( receiver,OS, sessionID );
               return true;
            case 1405:
               __parse_LS2C_NotifyMagicUpgradePause( receiver,OS, sessionID );
               return true;
            case 1406:
               __parse_LS2C_NotifyMagicUpgradeResume( receiver,OS, sessionID );
               return true;
            case 1772:
               __parse_LS2C_BuildingModeSwitchFail( receiver,OS, sessionID );
               return true;
            case 1773:
               __parse_LS2C_BuildingModeSwitchOK( receiver,OS, sessionID );
               return true;
            case 1775:
               __parse_LS2C_BuildingFillEnergyFail( receiver,OS, sessionID );
               return true;
            case 1781:
               __parse_LS2C_BuildingFillEnergyOK( receiver,OS, sessionID );
               return true;
            // An unknown number returns false. The receiver gets no call and the body after the
            // short is left unread.
            default: return false;
            }
        }
    }
}
