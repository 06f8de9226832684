// Namespaces that the files import but take nothing from; declaring them lets those usings resolve.
namespace com.quatevo.coder { }
namespace protocol.TypeDefine { }
namespace protocol.Commons { }
namespace protocol.Common.ClientRequest { }
namespace protocol.Common.ClientCallback { }
namespace protocol.Tips { }
namespace NetWork { }
namespace Utility { }
namespace ProtocolData { }
namespace Datas { }
namespace TNetSdk { }
namespace dataconfig { }
