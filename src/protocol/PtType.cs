using System.Collections;

namespace protocol
{
	/// <summary>
	/// A thin untyped list that marks the wire type for the protocol readers and writers.
	/// </summary>
	public class PtByteList : ArrayList {
	

	}
	
	public class PtIntList : ArrayList {
	

	}
	
	public class PtStringList : ArrayList {
	

	}
	
	public class PtKeyValueList : ArrayList {
	

	}
	
	public class PtIntKeyValueList : ArrayList {
	

	}
}
