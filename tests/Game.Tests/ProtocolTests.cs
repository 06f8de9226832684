/*
 * Checks the generated protocol serializers. A login request nested inside a CommunitToServer
 * message must unwrap to the same bytes and read back field by field. A build list written through
 * an InStream must read back through an OutStream built from its bytes.
 */
using protocol;
using VirtualWorld;
using Xunit;

namespace Game.Tests
{
	public class ProtocolTests
	{
		[Fact]
		public void WrappedLoginRequestReadsBack()
		{
			// As Netbase.StartLogin: the login request goes byte by byte into CommunitToServer.
			byte[] login = protocol.UserLoginProto.ClientCallback.SendCallback.C2AS_UserLogin("acc", "pässword", "mac", "plat", 2, 1);
			PtByteList inner = new PtByteList();
			// The wrapper takes a PtByteList, so the login bytes are copied into it one at a time.
			foreach (byte b in login)
				inner.Add(b);
			OutStream os = new OutStream(protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PS_CommunitToServer(1, inner));

			// Read order is the method id, then the first argument 1, then the byte list; the
			// extra ReadByte throwing shows nothing trails it.
			Assert.Equal(METHODS.ID_C2PS_CommunitToServer, os.ReadShort());
			Assert.Equal(1, os.ReadShort());
			PtByteList read;
			METHODS.PtByteList_Read(os, out read);
			Assert.Throws<OutOfBoundException>(() => os.ReadByte());

			byte[] bytes = new byte[read.Count];
			read.CopyTo(bytes);
			Assert.Equal(login, bytes);
			os = new OutStream(bytes);
			Assert.Equal(METHODS.ID_C2AS_UserLogin, os.ReadShort());
			Assert.Equal("acc", os.ReadString());
			// A non-ASCII password checks that multi-byte characters survive the string round
			// trip.
			Assert.Equal("pässword", os.ReadString());
			Assert.Equal("mac", os.ReadString());
			Assert.Equal("plat", os.ReadString());
			Assert.Equal(2, os.ReadByte());
			Assert.Equal(1, os.ReadByte());
			Assert.Throws<OutOfBoundException>(() => os.ReadByte());
		}

		[Fact]
		public void BuildListRoundTripsThroughMethods()
		{
			PtCntUserBuildList list = new PtCntUserBuildList();
			for (int i = 1; i <= 2; i++) {
				PtCntUserBuildInfo info = new PtCntUserBuildInfo();
				info.BuildID = i;
				info.PosX = (short)(10 * i);
				info.UpdStartTime = "2013-01-0" + i;
				info.TrainList = new PtCntUserTrainList();
				info.PracticeList = new PtCntUserPracticeList();
				list.Add(info);
			}
			InStream ins = new InStream();
			METHODS.PtCntUserBuildList_Write(ins, list);

			PtCntUserBuildList read;
			METHODS.PtCntUserBuildList_Read(new OutStream(ins.GetByteStream()), out read);
			Assert.Equal(2, read.Count);
			PtCntUserBuildInfo second = (PtCntUserBuildInfo)read[1];
			Assert.Equal(2, second.BuildID);
			Assert.Equal(20, second.PosX);
			Assert.Equal("2013-01-02", second.UpdStartTime);
			// LastRescOutTime was never set, yet it reads back as an empty string, not null.
			Assert.Equal(string.Empty, second.LastRescOutTime);
		}
	}
}
