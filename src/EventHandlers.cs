/*
 * The event delegates of the controller. Every caller passes one object: a string, an exception or a
 * byte array.
 */
namespace CommunicationController
{
    public delegate void ErrorEventHandler(object o);
    public delegate void RecieveMessageEventHandler(object o);
    public delegate void ConnectEventHandler(object o);
    public delegate void DisConnectEventHandler(object o);
    public delegate void SendMessageEventHandler(object o);
}
