// Six readings import this namespace; they name nothing in it
namespace com.cynotec.OBDIIAndroid.Enum
{
}
