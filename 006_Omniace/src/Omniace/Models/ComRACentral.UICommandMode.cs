/*
 * Nests an int-backed enum in the partial ComRACentral class, with two named command mode values:
 * ACK as 0 and NAK as 1.
 */
using Windows.Networking.Connectivity;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
using BinaryDataHeader;
using Windows.Storage;
using Omniace.Views;
using Omniace.Models;

namespace Omniace.Models
{
    public partial class ComRACentral
    {
        public enum UICommandMode : int
        {
            ACK = 0,
            NAK = 1,
        }
    }
}
