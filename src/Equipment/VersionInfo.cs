/*
 * Record of a server list's version string and md5, filled by ParseServerList.
 */
using UnityEngine;
using System;

namespace Equipment
{
    public class VersionInfo
    {
        public string Version;
        public string Md5;
    }
}
