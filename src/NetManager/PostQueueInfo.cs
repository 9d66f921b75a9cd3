/*
 * Holds, as settable properties, an action name, a Hashtable of parameters, a string-table
 * callback, an alert flag and an index.
 */
using System.Net.Security;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
namespace NetManager
{
    public class PostQueueInfo
    {
        public string ActionName { get; set; }
        public Hashtable Parameter { get; set; }
        public RequestCallbackStringTable callBackFun { get; set; }
        public bool NetLostAlert { get; set; }
        public int index { get; set; }
    }
}
