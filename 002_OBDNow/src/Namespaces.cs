// A namespace the purchases piece of MainActivity imports and that holds nothing it uses.
namespace OBDNow.CommonCode.Http
{
}
