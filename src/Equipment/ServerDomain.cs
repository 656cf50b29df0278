/*
 * Pairs a domain name with the IP that the backup list maps it to.
 */
using UnityEngine;

namespace Equipment
{
    public class ServerDomain
    {
        public string Domain = string.Empty;
        public string ip = string.Empty;
    }
}
