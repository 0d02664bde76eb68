/// <summary>
/// Namespace of the store helpers; GM and InGameNotificationManager import it, and nothing of it is
/// used.
/// </summary>
namespace Stores
{
}
