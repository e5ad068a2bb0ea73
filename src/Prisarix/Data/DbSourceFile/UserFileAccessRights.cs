/*
 * Works out whether a Windows identity holds given file-system rights on a file by reading the
 * file's access rules once, in the constructor. Each distinct FileSystemRights value gets an index
 * into a deny array and an allow array. Rules for the user's SID and for each group SID set flags
 * for every right they fully contain, and Can answers from those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Prisarix.Data.DbSourceFile
{
    public class UserFileAccessRights
    {
        private readonly Dictionary<FileSystemRights, int> _allRightsDictionary = new Dictionary<FileSystemRights, int>(); 
        private readonly bool[] _denyArray;
        private readonly bool[] _allowArray;

        public bool Can(FileSystemRights right)
        {
            // Throws KeyNotFoundException for any value that is not a distinct enum member, such
            // as an arbitrary combination of flags.
            var index = _allRightsDictionary[right];
            // Deny wins: a right that one rule allows and another denies reports false.
            return !_denyArray[index] && _allowArray[index];
        }

        public WindowsIdentity GetWindowsIdentity { get; }
        public string GetPath { get; }

        public UserFileAccessRights(string path) : this(path, WindowsIdentity.GetCurrent())
        {
        }

        public UserFileAccessRights(string path, WindowsIdentity principal)
        {
            GetPath = path;
            GetWindowsIdentity = principal;

            //Get All types of fs rights -> AllowArray\DenyArray index
            var allValues = Enum.GetValues(typeof (FileSystemRights)).OfType<FileSystemRights>().Distinct().ToList();

            // Distinct removed aliases that share a value, such as ReadData and ListDirectory, so
            // each key added below is unique and Add does not throw.
            var counter = 0;
            allValues.ForEach(fsr =>
            {
                _allRightsDictionary.Add(fsr, counter);
                counter++;
            });

            _denyArray = new bool[_allRightsDictionary.Count];
            _allowArray = new bool[_allRightsDictionary.Count];

            // Any failure here, such as a missing file or an unreadable ACL, is swallowed, so both
            // arrays stay all false and Can returns false for every right.
            try
            {
                // Includes both explicit and inherited rules, with identities returned as SIDs so
                // they compare directly with the user and group SIDs.
                var accessRules = new System.IO.FileInfo(GetPath).GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                foreach (FileSystemAccessRule accseccRule in accessRules)
                {
                    if (GetWindowsIdentity.User.Equals(accseccRule.IdentityReference))
                        SetFieldsToRule(accseccRule);
                }

                // Flags only ever turn on, so applying group rules after the user's own rules does
                // not change the result.
                var groups = GetWindowsIdentity.Groups;
                if (groups != null)
                {
                    foreach (var @group in groups)
                    {
                        foreach (var accessControlEntry in accessRules.OfType<FileSystemAccessRule>())
                        {
                            var ruleIdentity = accessControlEntry.IdentityReference as SecurityIdentifier;
                            if (ruleIdentity != null && ruleIdentity.Equals(@group))
                                SetFieldsToRule(accessControlEntry);
                        }
                    }
                }
            }
            catch
            {
            }
        } 

        public bool Contains(FileSystemRights right, FileSystemAccessRule rule)
        {
            // True only when every bit of right is in the rule's mask: Read against a
            // ReadAndExecute rule gives true, while FullControl against that rule gives false.
            return (right & rule.FileSystemRights) == right;
        }

        private void SetDenyFields(FileSystemAccessRule rule)
        {
            // The counter follows Keys in the order they were added, which matches the indices
            // assigned in the constructor.
            var counter = 0;
            foreach (var key in _allRightsDictionary.Keys)
            {
                if (Contains(key, rule))
                    _denyArray[counter] = true;

                counter++;
            }
        }

        private void SetAllowFields(FileSystemAccessRule rule)
        {
            var counter = 0;
            foreach (var key in _allRightsDictionary.Keys)
            {
                if (Contains(key, rule))
                    _allowArray[counter] = true;

                counter++;
            }
        }

        private void SetFieldsToRule(FileSystemAccessRule rule)
        {
            if (AccessControlType.Deny.Equals(rule.AccessControlType))
            {
                SetDenyFields(rule);
                return;
            }
            if (AccessControlType.Allow.Equals(rule.AccessControlType))
            {
                SetAllowFields(rule);
            }
        }
    }
}
