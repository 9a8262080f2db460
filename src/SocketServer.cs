/*
 * Declares an empty server class whose only member is a parameterless constructor.
 */
using System.Net.Sockets;

namespace CommunicationController
{
    class SocketServer
    {
        public SocketServer()
        { }
    }
}
