// Stand-in for the LogicNP CryptoLicensing licence library, which can't be had here. It always
// refuses: no licence is ever loaded, there is no user data, nothing can be deactivated, and only
// the machine code is real, computed from this machine.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// Where a licence is kept; the stand-in keeps none.
    /// </summary>
    public enum LicenseStorageMode
    {
    }

    public enum LicenseStatus
    {
        Valid = 0,
        NotValidated = 1
    }

    public sealed class CryptoLicense : IDisposable
    {
        public string ValidationKey { get; set; }

        public string LicenseServiceURL { get; set; }

        public string LicenseServiceSettingsFilePath { get; set; }

        public LicenseStorageMode StorageMode { get; set; }

        public LicenseStatus Status
        {
            get { return LicenseStatus.NotValidated; }
        }

        public bool HasUserData
        {
            get { return false; }
        }

        public string MachineCodeAsString
        {
            get { return this.GetLocalMachineCodeAsString(); }
        }

        public bool Load()
        {
            return false;
        }

        public bool IsEvaluationLicense()
        {
            return false;
        }

        public bool ValidateSignature()
        {
            return false;
        }

        public string Deactivate()
        {
            return null;
        }

        public Exception GetStatusException(LicenseStatus status)
        {
            return new InvalidOperationException("No licence is loaded: " + this.Status + ", asked for " + status);
        }

        public Hashtable ParseUserData(string separator)
        {
            return new Hashtable();
        }

        public string GetLocalMachineCodeAsString()
        {
            string machine = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion;
            using (SHA1 sha = SHA1.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(machine)));
            }
        }

        public void Dispose()
        {
        }
    }
}
