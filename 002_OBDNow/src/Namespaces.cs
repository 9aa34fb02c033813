// Namespaces some files import and that hold nothing those files use.
namespace OBDIIAndroid
{
}

namespace OBDAndroid.Lib.Data
{
}

namespace OBDNow.CommonCode.Http
{
}
