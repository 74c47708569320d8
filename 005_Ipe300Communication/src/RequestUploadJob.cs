/*
 * Request carrying no fields, so log and ToString both give only "RequestUploadJob".
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class RequestUploadJob : SocketCommand
    {
        public override string log()
        {
            return ToString();
        }
        public override string ToString()
        {
            return "RequestUploadJob";
        }
    }
}
