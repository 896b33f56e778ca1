/*
 * Detects, installs, repairs and removes the Outlook add-in for the current user, mostly through
 * HKCU registry keys, the add-in DLL's file version, msiexec and a bundled installer.
 * CheckAndUpdatePlugin is the main driver: it reads cached policy and feature flags, syncs the
 * form-region value, then chooses between disabling, uninstalling, repairing then reinstalling, or
 * a first install through InstallOrUpdate. InstallOrUpdate writes the VSTO security inclusion
 * before it extracts, verifies and runs the installer, and afterwards adds resiliency exclusions
 * and asks a running Outlook to restart. Uninstalls map the DLL's file version to an msiexec GUID
 * through versionAndGuid. Separate helpers open or restart Outlook through the interop service and
 * report which Office editions and bitnesses are present.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Communication;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Exceptions;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Updater;
using WinGuiV5.Utilities.SystemExtensions;
using IOHelpers = WinGuiV5.Outlook.OutlookHelpers;
using IOPath = System.IO.Path;
using WinGuiV5.Services.Communication;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// All members are static and share process-wide state, including the
    /// LastSeenEmailEncryptionAvailability cache. Most registry work targets HKEY_CURRENT_USER, so
    /// results depend on the user the process runs as.
    /// </summary>
    public static class OutlookHelpers
    {
        /// <summary>
        /// Subkey names under VSTO\Security\Inclusion that CleanOutlookInstall deletes along with
        /// SecurityInclusionGuid. PrepareOutlookInstall never creates them.
        /// </summary>
        private static readonly string[] OldSecurityInclusionGuids = new[] { "37a18be4-5e8e-4335-a4de-8b5e12707fea", "35318be4-5e8e-4335-a4de-8d5e12707e6f", "ad3c61bb-fd3e-4e6f-9bc8-b462d5b06551" };

        /// <summary>
        /// Used as the value name in the resiliency and policy add-in lists, and as the prefix of
        /// the FormRegions value name, which becomes
        /// "&lt;identifier&gt;OutlookAddIn.FormRegionHelper".
        /// </summary>
        private const string OUTLOOK_PLUGIN_IDENTIFIER = "Zenlavo";
        private const string OUTLOOK_PLUGIN_IDENTIFIER_RELEASE = "Zenlavo";
        private const string OUTLOOK_PLUGIN_IDENTIFIER_DEBUG = "ZenlavoOutlookAddIn";

		/// <summary>
		/// Maps an add-in file version, written as Version.ToString() prints it with four parts, to
		/// the braced GUID that is passed to msiexec /X. UninstallOutlook returns 0 without acting
		/// for any version that is not a key here. Clean1516 picks its entries by substring match
		/// on these keys.
		/// </summary>
		private static readonly Dictionary<string, string> versionAndGuid = new Dictionary<string, string> {
            { "0.1.6.6", "{BA49AB47-69CA-4540-B13E-79A83EEC3F59}" },
            { "0.1.7.7", "{03708CBE-D6D4-486E-B2C7-BC21DFC6496B}" },
            { "0.1.8.8", "{F0B9C75E-5A99-4805-966F-5690EE915D5D}" },
            { "0.1.9.9", "{F5D4DF37-4428-434A-84AC-F54FB28FCE12}" },
            { "0.1.10.10", "{8DE0087D-D0B8-463F-88FE-F6B73F50227D}" },
            { "0.1.11.11", "{821835C1-E2F7-43CE-A12F-C1EDE31D2B93}" },
            { "0.1.12.12", "{715C7D5A-1F5D-4F10-A485-C08EA00B336B}" },
            { "0.1.13.13", "{CC6E29D8-1F23-4066-84B8-8462DB6683CC}" },
            { "0.1.14.14", "{7E266B61-EA16-474C-9B38-3B960621D848}" },
            { "0.1.15.15", "{2573C020-B555-4424-8A92-BEBCA848238A}" },
            { "0.1.16.16", "{AB5FEA2D-A241-4ADF-BC62-DFA2D223D992}" },
            { "1.0.17.17", "{1486C891-34E9-493E-996E-589658C644DF}" },
            { "1.0.18.18", "{D6B6EA72-0500-477A-91F9-83204EB3AABC}" },
            { "1.0.19.19", "{9358DEE2-BCDA-4957-AA47-B69B86A3A027}" },
            { "1.0.20.20", "{915F34F5-F59D-467C-AC86-1D67B89069FA}" },
            { "1.0.21.21", "{D2D3D1C4-1C29-445E-8250-447CAB0A2851}" },
            { "1.0.22.22", "{F11D1995-D2EA-4304-81D2-0277F829B357}" },
            { "1.0.23.23", "{0C85BC53-EFEC-4016-AA50-DC30B2B6D482}" },
            { "1.0.24.24", "{B48CC63F-A0AF-4333-8812-09DDDB633E34}" },
            { "1.0.25.25", "{7A6151C5-670E-4A99-8B28-33E373749010}" },
            { "1.0.26.26", "{806E608C-3910-443F-A460-B040F025A13B}" },
            { "1.0.27.27", "{E2A25538-7DB9-40C3-A9F0-987A436C15EB}" },
            { "1.0.28.28", "{FDA13817-D2E0-4764-A1AD-DD5EBD622FA9}" },
            { "1.0.29.29", "{FD9C77FE-7DE2-42DD-A424-04806E7E27B6}" },
            { "1.0.30.30", "{55153D2A-FB22-40CD-AC12-8DE473F74A85}" },
            { "1.0.31.31", "{FAB18A81-6893-4713-A5B2-F7DD3D168E31}" },
            { "1.0.32.32", "{5984B5E3-F12C-435F-BE50-85741A1D8690}" },
            { "1.0.33.33", "{CE59A1B0-57E8-4B62-A047-AC26E1E69C35}" },
            { "1.0.34.34", "{B75DB331-45D5-4948-BCCF-930739FDD6DB}" },
            { "1.0.35.35", "{0A3B09BF-F4E0-42E1-B53A-40D269886A2C}" },
            { "1.0.36.36", "{A3E8A9CA-4B5B-4F84-AB57-905D41E0EBE8}" },
            { "1.0.37.37", "{ACF9886A-D709-4A22-9CA3-A60FBEFC65ED}" },
            { "1.0.38.38", "{E8D910B4-9A1C-468A-9B14-CA1A73D01650}" },
            { "1.0.39.39", "{1257C550-FAD9-4C6C-BEA9-4180F4ED269D}" },
            { "1.0.40.40", "{A71EBB4F-5049-4381-825E-B72BD1C28A5A}" },
            { "1.0.41.41", "{A18923FE-5F5E-4911-9D80-31E0FE6002CD}" },
            { "1.0.42.42", "{1F38891B-9F3F-4C3B-900C-AEE92E10DA56}" },
            { "1.0.43.43", "{0C5F62E6-176D-426D-BBB8-386F2935F166}" },
            { "1.0.44.44", "{528EA878-06F9-48C1-BE7B-51145DFE849C}" },
            { "1.0.45.45", "{37748D13-AFE6-449D-B64A-FB4EAE571F09}" },
            { "1.0.46.46", "{0434FAC5-705D-4C72-AD44-15CAF6AE775B}" },
            { "1.0.47.47", "{8FAAD09E-4FB6-453B-A573-7D26833FD5C7}" },
            { "1.0.53.53", "{3D8E6EC8-3603-4989-AE8A-BEAD05CC2D86}" },
            { "1.0.61.61", "{435A1D0D-7959-44CC-9C3F-20F68CFD7706}" },
            { "1.0.62.62", "{6D3AA7B7-6956-408C-9FFA-1BCBF4219FB0}" },
            { "1.0.63.63", "{6BA9FCE2-1C43-4E61-BC36-50E9FBD6929F}" },
            { "1.0.64.64", "{190A84EA-B059-42F4-83EE-F0036EA891E8}" },
            { "1.0.70.70", "{641B2673-0F50-4917-BB85-4724A93CB75E}" },
            { "1.0.71.71", "{5A32DA49-A431-43EA-90D4-908430277895}" },
            { "1.0.72.72", "{75C23C66-6BEB-4C9B-AA07-F90ACAAA128D}" },
            { "1.0.73.73", "{BC8A2CC2-33FB-4087-8124-4D03967559D1}" },
            { "1.0.74.74", "{DBF6FA66-9C86-4E2F-BFBE-41DFFF95CE2F}" },
            { "1.0.75.75", "{5393DE1A-3AA7-4236-8413-726B73D3D58A}" },
            { "1.0.76.76", "{BF9799C7-78CF-4564-A53C-131875791AEF}" },
            { "1.0.77.77", "{52747F03-42DE-4071-B647-3B9099210BA8}" },
            { "1.0.78.78", "{CE921409-51E6-4F12-95CE-47A12BD49CB4}" },
            { "1.0.79.79", "{8895D0B7-0BE8-4ACB-B6D6-67AA0FC15CED}" },
            { "1.0.80.80", "{D9811EB5-3B26-477D-A4CB-ED71ECC821D3}" },
            { "1.0.81.81", "{EEEEDA7C-488B-42AE-A486-EFAE36216094}" },
            { "1.0.82.82", "{333CEF1E-076E-40F9-A16F-0074C3B3605C}" },
            { "1.0.83.83", "{FC6E14F3-F46C-40CA-8ACA-298C6C30A8A2}" },
            { "1.0.84.84", "{4C4066E7-E3A2-4F18-86E8-73D7407A82CB}" },
            { "1.0.85.85", "{814BC99F-BCBF-4A8B-BBB8-1B216DCA8921}" },
            { "1.0.86.86", "{738B799E-F02A-4D6B-BB6C-2F1B5E10F852}" },
            { "1.0.87.87", "{F41F97C0-E1E1-4CF9-B153-F0326B22C2AB}" },
            { "1.0.88.88", "{5F8725A2-289C-43DF-A997-3DB0C3089177}" },
            { "1.0.89.89", "{172DFE40-8FB2-45DF-AEFD-1EBB9A554633}" },
            { "1.0.90.90", "{D049E997-A1F0-4065-9866-5DA5B45F4B70}" },
            { "1.0.91.91", "{AE7E8201-373E-44A1-8C37-93164A3E9FF4}" },
            { "1.0.92.92", "{4B06F647-19F3-4024-8E80-76D2193B09A1}" },
            { "1.0.94.94", "{5A2D936C-F72A-45B0-B94C-BA7F2EC54E3F}" },
            { "1.0.95.95", "{21997986-D856-48C9-9072-0D99618FE33B}" },
            { "1.0.96.96", "{3EF86256-CD66-48D8-95FF-942364BD24F0}" },
            { "1.0.100.100", "{B0634EB8-18C4-43C4-905A-3735951D5028}" },
            { "1.0.101.101", "{26585B20-66C1-4866-ADFB-A2FE026B4DCA}" },
            { "1.0.102.102", "{5CBCABCC-93D5-4A69-A85D-813E62AECE1B}" },
            { "1.0.103.103", "{5374C1F6-4757-4E1C-BA07-32B1A114BC4B}" },
            { "1.0.104.104", "{A5DCD8D3-0F4C-4E1D-9507-39BF786297A6}" },
            { "1.0.116.116", "{4DE8FF54-01C8-4EEE-B891-441A81274BBC}" },
            { "1.0.117.117", "{F29BDBAC-CC5F-4321-B096-A7AF92807FBD}" },
            { "1.0.118.118", "{B1850FA0-8E24-4A3D-A9FE-CA24E122DAEA}" },
            { "1.0.119.119", "{00E0E4EC-539E-41D4-AFF1-4506BD9C732B}" },
            { "1.0.120.120", "{D7141C11-E8DA-4750-9F17-FFD52088EBB5}" },
            { "1.0.121.121", "{A09A2E8E-7587-4E31-99BA-6AFECE173B8B}" },
            { "1.0.122.122", "{C8C4FFD9-EADA-4542-8110-43A9425B9B1C}" },
            { "1.0.123.123", "{55AFD057-A9ED-416E-B7D2-C2C9E19B890F}" },
            { "1.0.124.124", "{914CB16D-982D-44E6-9742-1E75BEB4BEE6}" },
            { "1.0.126.126", "{C591A1F1-FE69-4F41-8FF0-B566D4638393}" },
            { "1.0.133.133", "{6F6F4CBF-5CF1-433B-AB12-BF9081E8FD28}" },
            { "1.0.134.134", "{E6F426F0-8A91-4C0A-9670-707E3DD5CAB6}" },
            { "1.0.135.135", "{9DD24F62-7464-4CDF-95FE-E86D03C1A5F0}" },
            { "1.0.136.136", "{8839A47F-83D0-487C-9E88-E90DEE40B46B}" },
            { "1.0.137.137", "{14AFD6E3-313D-48FF-B214-0EDC486F8DFB}" },
            { "1.0.138.138", "{9A5E200A-68EF-4394-A9FF-E09C7E2BB39F}" },
            { "1.0.140.140", "{0B1DD35D-1DF5-4B92-BF2C-4780047D9B5A}" },
            { "1.0.141.141", "{C03C9B3C-41DF-4E00-A6C9-2F7E1626CFFA}" },
            { "1.0.142.142", "{8C4432C9-9C12-4238-AB19-95FA08BFEE4A}" },
            { "1.0.143.143", "{DA39D920-ECC3-4E38-B576-A1F3711BC196}" },
            { "1.0.144.144", "{C594395F-D988-4108-999A-29AB2D231F83}" },
            { "1.0.145.145", "{C007D17D-30C6-490C-BDAB-429D202706E3}" },
            { "1.0.146.146", "{8833C9B6-5F45-4B72-B0EE-04E584A080D4}" },
            { "1.0.147.147", "{85ED89CD-D0B5-4A78-89C1-E0E8E7538789}" },
            { "1.0.148.148", "{B5AB2E4F-49AE-4FB8-AA66-76D2787C11C8}" },
            { "1.0.149.149", "{D9E87C7A-C045-4DD2-AF2E-1982BF5CFB0D}" },
            { "1.0.150.150", "{B9994404-CD58-4708-80A3-BC5F46F834DF}" },
            { "1.0.151.151", "{806186BA-6FD4-4CA9-AB9F-FCB503EA1645}" },
            { "1.0.154.154", "{96FE602C-DAE6-46F2-A425-C9FD1EC84E75}" },
            { "1.0.155.155", "{C0AF1335-5DC0-4C68-8465-2E7A0AB2044C}" },
            { "1.0.156.156", "{5B0E879E-724A-445F-A323-DA107F0F617E}" },
            { "1.0.157.157", "{E0F59E94-412E-4BF2-AD98-EC2E683FA9F5}" },
            { "1.0.158.158", "{D1760ABF-F4BF-482E-AC86-54AED2525BDB}" },
            { "1.0.159.159", "{C31D359B-CA11-46D8-9579-9D2A8701F00A}" },
            { "1.0.160.160", "{C1FB47E0-23B2-4DFD-BE17-41D9E1DE77F2}" },
            { "1.0.161.161", "{FD375E18-AC72-4A72-91D7-29561EE094F5}" },
            { "1.0.162.162", "{F15A0416-91A7-4BE2-8AAA-2DE6F9EC18BB}" },
            { "1.0.163.163", "{1D3C5C9F-6CDD-4C7B-A461-36B111D27365}" },
            { "1.0.164.164", "{DF865EAB-0793-4242-8581-FFCA4D8305F1}" },
            { "1.0.165.165", "{40888E24-752F-45A4-BCBE-1B85FD0E1A83}" },
            { "1.0.166.166", "{C2ABA7AA-E510-4AA5-BF54-F0174DAE58A0}" },
            { "1.0.167.167", "{71B7895E-A12B-48B3-85D0-E79D70089127}" },
            { "1.0.168.168", "{6EF51375-9AC3-4C5A-8677-DBF3542ED7E4}" },
            { "1.0.169.169", "{59A31647-86B8-41FD-9774-2AB891D04DD1}" },
            { "1.0.170.170", "{EEFA19C3-8DBE-4A19-9065-5D378D2A5C93}" },
            { "1.0.171.171", "{E8D4D918-71AC-4F27-AAA8-39A6D0127F55}" },
            { "1.0.172.172", "{B59DD38C-FC8A-46A8-9660-8CCD2F0DD3D4}" },
            { "1.0.173.173", "{4F875995-196F-4C0C-887F-84B78B24F15C}" },
            { "1.0.174.174", "{3B58ABDE-7B13-41B0-926F-AE1AB7BF2646}" },
            { "1.0.175.175", "{11939935-3799-45E5-915B-DCFBC397CE0F}" },
            { "1.0.176.176", "{37594079-62AE-4778-88FE-4CBD8ED9B52A}" },
            { "1.0.177.177", "{C8351A52-FC2F-4886-9469-10B6FE0A44C3}" },
            { "1.0.178.178", "{51A8DE1B-FBFE-4B76-B3E2-E8F089636F8B}" },
            { "1.0.179.179", "{DF7ADEDB-E7A8-4B19-9681-22D13879C000}" },
            { "1.0.180.180", "{D2ED34FD-DE4B-4D3C-9BD3-A7F72EB579F7}" },
            { "1.0.181.181", "{6B5CFDED-ECF0-4B44-B898-9789FD1B8F2F}" },
            { "1.0.182.182", "{9B000C6F-9DEC-44C9-9766-90FA99F9D392}" },
            { "1.0.183.183", "{8971C3D7-0031-4D5C-B738-F2D345AC98C6}" },
            { "1.0.184.184", "{30B59603-F258-4479-B5AB-F455993F445E}" },
            { "1.0.185.185", "{30AF0C07-C1C8-4CB6-8906-DC3E9660FAE8}" },
            { "1.0.186.186", "{8CB7A2D5-9102-4008-8704-699DA0CA6F2C}" },
            { "1.0.187.187", "{DA10BBF9-403B-42BD-9CC5-69A97201976B}" },
            { "1.0.188.188", "{9FC076BB-6F6D-46F0-B091-6152454A91BE}" },
            { "1.0.189.189", "{969C7C02-DFE4-462A-A944-5D91C4444148}" },
            { "1.0.190.190", "{FB469315-477A-4E9A-AE06-A1000F33DBE9}" },
            { "1.0.191.191", "{84B18889-7357-4241-9914-2171ED26C219}" },
            { "1.0.192.192", "{4531E409-2E63-4255-A4B7-5304D077F71D}" },
            { "1.0.197.197", "{6B5895DD-DB5D-4F69-A179-1913183668CF}" },
            { "1.0.198.198", "{EB44DE42-81D9-441E-B135-ABF0778E914C}" },
            { "1.0.199.199", "{A51D4AE1-D38D-4854-BF2B-4D5ACE3BCF70}" },
            { "1.0.200.200", "{4BB3945B-1252-43C1-929B-F2FA83BD82C0}" },
            { "1.0.201.201", "{AD52CAB6-234C-45AB-A36F-4AD6904DCE1B}" },
            { "1.0.202.202", "{FEDDDE0F-BF23-4961-BD27-CA4D3BB9D702}" },
            { "1.0.203.203", "{0165F92A-1944-4DE1-930F-69E59603E7A3}" },
            { "1.0.204.204", "{9D923500-B3A1-4E90-8EB5-B0D5367D9438}" },
            { "1.0.205.205", "{0FCD51AC-EA00-4BBB-8646-B7DB642DCAB6}" },
            { "1.0.206.206", "{7133B2BF-87DB-4B1E-8D51-A590BDEB5487}" },
            { "1.0.207.207", "{1B46BE0E-A4D5-4708-8E75-3DE21A177CB5}" },
            { "1.0.208.208", "{78D16DB0-7C08-478D-B65A-96392DFC16BA}" },
            { "1.0.209.209", "{E5B61CA2-9FCC-483F-85DA-7C5B67D6AFF8}" },
            { "1.0.210.210", "{ADB1B4C5-F567-481E-81A7-25E12B9F6B9E}" },
            { "1.0.211.211", "{E8570C2D-B3BD-4508-A381-B3C921EE75C1}" },
            { "1.0.212.212", "{51F88473-0850-40DC-B7E1-30E17F781AB4}" },
            { "1.0.213.213", "{4E493BD7-5F04-436F-A76F-ABE26DE87AB2}" },
            { "1.0.214.214", "{31F43032-4168-4902-807E-C58237481FF0}" },
            { "1.0.215.215", "{CF42B11B-0AD3-4B2D-9A9A-4E393FC59C6B}" },
            { "1.0.216.216", "{FD229619-D269-45EF-826E-089D34890626}" },
            { "1.0.217.217", "{5357F1EC-7C3C-4A94-AAEC-FBCB87662503}" },
            { "1.0.218.218", "{FE3BF64D-4B64-4D41-990B-A47CBC7905E8}" },
            { "1.0.219.219", "{E7C874F8-7236-4DF7-94B1-00D7BA1D2804}" },
            { "1.0.220.220", "{8A893B28-1FF9-4D1F-A7C5-CD8547CAC15E}" },
            { "1.0.221.221", "{7F987759-282D-49BD-A1CC-279B3D69F5CD}" },
            { "1.0.222.222", "{3C1C64F2-E8BE-49B6-AE72-DB02F0D31A62}" },
            { "1.0.223.223", "{7E870A27-0EB5-468E-ACCF-9BEDB0C79D72}" },
            { "1.0.224.224", "{59F3BD28-FA2F-46E3-BC8A-0CC47F3C0D91}" },
            { "1.0.225.225", "{2CCA2FD1-F958-445F-96E7-8D131088F04D}" },
            { "1.0.226.226", "{E3BD1FDC-302F-41BC-81C0-93F9A0F3FB4D}" },
            { "1.0.227.227", "{3156AAF2-9F8C-4B18-84A0-EA509C0908AE}" },
            { "1.0.228.228", "{C8793215-9921-46F6-94DB-C563769CB002}" },
            { "1.0.229.229", "{F3C22B59-D894-4400-AEA7-866F9206363E}" },
            { "1.0.230.230", "{FD564777-125B-4601-A601-C64511981C11}" },
            { "1.0.231.231", "{9E83EE2B-0729-4FB6-A356-D91365B32DFE}" },
            { "1.0.232.232", "{F357A02C-C676-4109-8A9F-57CD1CE187DA}" },
            { "1.0.233.233", "{FEA5004E-1D7A-4532-A24E-2ABBA82F0E93}" },
            { "1.0.234.234", "{FF0D0430-A8E1-4C23-8331-0428FF75EA55}" },
            { "1.0.235.235", "{905954F7-ECBC-4356-B116-46DD1A9C7FD2}" },
            { "1.0.236.236", "{A976DAEB-81B0-4AF5-A025-709F7B84B1A4}" },
            { "1.0.237.237", "{51657891-E130-4CBD-8B94-ACE6F06A17AD}" },
            { "1.0.238.238", "{D8CC7928-500C-405E-A70E-CD4CC70B18DD}" },
            { "1.0.239.239", "{A5365766-064C-42AB-85A6-29FABC666533}" },
            { "1.0.240.240", "{623B0A61-F456-4452-8ACA-9B6C1F699D1E}" },
            { "1.0.241.241", "{42BAF2D5-55EE-44CC-85CB-0A24CA16CE54}" },
            { "1.0.242.242", "{7977DDF7-0B07-4986-B6D7-CB0BF2BEEFD3}" },
            { "1.0.243.243", "{D418BCD2-9641-4FC1-8023-EDF20C1CE7C0}" },
            { "1.0.244.244", "{41616134-7E50-457F-B201-65C1275653B3}" },
            { "1.0.245.245", "{B2060D56-D843-4A08-8853-EBB8C0801440}" },
            { "1.0.246.246", "{11505A82-1D9A-4E94-B091-3E31F21C9930}" },
            { "1.0.247.247", "{F08636B3-7227-47C6-B4DE-E24D32178142}" },
            { "1.0.248.248", "{C1EADC85-5C79-4345-96D4-A3287C728EFA}" },
            { "1.0.249.249", "{1EA29DD5-EE33-48FF-87DF-DC3315AFE2FA}" },
            { "1.0.250.250", "{E65A8F8B-B773-4384-96C1-F2305E796858}" },
            { "1.0.251.251", "{8F72D9D5-B68D-4F57-A514-5AAB1C08B034}" },
            { "1.0.252.252", "{424C5FDF-6207-4ABB-85E2-54FD90A45E3D}" },
            { "1.0.253.253", "{25530DFE-1F82-4E98-931D-F0B14F59AC27}" },
            { "1.0.254.254", "{45956710-FC9A-40A7-A440-48F3675F47ED}" },
            { "1.0.255.255", "{5136B822-C500-47C4-9622-2505A5046D24}" },
            { "1.0.256.256", "{C8939131-3E79-452E-88F7-213BF914339C}" },
            { "1.0.257.257", "{6BCD4AA0-5585-4FFE-A84A-D27B9B895683}" },
            { "1.0.258.258", "{C22427F4-F0F2-4EBC-92DD-71FB5702F80B}" },
            { "1.0.259.259", "{CEAF4E07-528B-49AD-A51A-58F6DE3137D0}" },
            { "1.0.260.260", "{8CBA3152-293C-4188-8E8A-CDB91AFFB052}" },
            { "1.0.261.261", "{E08E98BE-5E2C-4BE3-B44D-67B345EE4FDE}" },
            { "1.0.262.262", "{00E1A479-09EB-436A-8E33-03B01EA2AA83}" },
            { "1.0.263.263", "{AC095868-737B-4FD0-AF09-8BE8BD8424CA}" },
            { "1.0.264.264", "{112D8540-61A3-4125-AF8F-38A25369566B}" },
            { "1.0.265.265", "{ECEB9420-2EEF-47FF-AF40-B13CBC8225CF}" },
            { "1.0.266.266", "{D1DBEB45-3A1F-474F-A7E0-ED99707FA9E5}" },
            { "1.0.267.267", "{5736F216-74B6-42DA-B647-7CC75325BD29}" },
            { "1.0.268.268", "{798F4A9D-37AF-460C-9483-0A8E9DB0F662}" },
            { "1.0.271.271", "{18C5F6EC-B142-4306-A430-8F1F65DDBF7A}" },
            { "1.0.272.272", "{44A505C3-95B7-491F-BD4B-8A354199F17C}" },
            { "1.0.273.273", "{30348428-1114-44C9-9EDA-7D5E927ACC4A}" },
            { "1.0.274.274", "{6011BB10-56E1-42B8-A47E-899F9E725026}" }
        };

        /// <summary>
        /// Stored verbatim as the "PublicKey" string value of the inclusion subkey that
        /// PrepareOutlookInstall creates.
        /// </summary>
        private const string VSTOPublicKey = "<RSAKeyValue><Modulus>lgMTH/IOXr9KEgWZscXkWpGJGxZNNt2wn/Ra5MqmgXr9K74R7Z1Si0pNy28OHP7bQ7rLdm/4fz1Kb1mLhx7lwjbpfdNLOTubHuTRZkFBreErvirQ481H5C1Wevm9f4eJDeZD7RRes+v54yH8Aih0LJD3AKuKzuDz/Q6wCcek9JParzsxYPpSG/7rKQaWw5RfAVtO4A7P6MxkFxfr2Ol493raOqKqVHuKp9nJqDP0NHkuw7psKKSEsSQc+kpRINWbGdDaazdP1I8uZ05iYnoP5xEhtLk6SKqrWVBCCx4YWKGI0CFJJ3F1E/gvsJ9f/WsVPFTBhDufFAka3ggx5dIB5lW22VXlDWliBqozdMDFYm2dBHPnyIa8EqMf31Zfe87Ra06Wr1dxpSvPlkXSSDYgNbKOhaz5x4iPjNZquzccRmVGHIeWIEDB7Z5GGglt55PecUvEcHry7ai/Hja3McFr8udARZfb+Kb31YWbQy3VW2XBl0LbsyAhUoO6TsftBo9ImfJN2QuYvdnYsvuESLQ+vqOV9iW+K77JQW3KRo7bh0GFJ/BaOLwnJ3TCRQJGL8X56MJ1JTUGbi505vWJ7Xo0xQqtLokXA5Mq+aH5+UoCfTQj3sr5UgdtfAdsuytPhEuobhV+RQqsci21mTcZqc/Tx+S+u99YDHBk3elC/8bKXDc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Name of the subkey that PrepareOutlookInstall adds under VSTO\Security\Inclusion and
        /// CleanOutlookInstall removes. Subkey names are compared to it with ordinal,
        /// case-sensitive string equality.
        /// </summary>
        private const string SecurityInclusionGuid = "d72af7b8-c151-4b24-b7b4-54a9154a421f";

        /// <summary>
        /// The only LoadBehavior value treated as correct. Any other value except -1, the "not
        /// readable" result of GetLoadBehavior, is reported by IsOutlookPluginInstalled and
        /// rewritten to 3 by FixValuesIfNeeded.
        /// </summary>
        private static readonly int[] AcceptedLoadBehaviorValues = { 3 };

        /// <summary>
        /// Remembers the email-encryption flag from the last time
        /// AddOrRemoveFormRegionsKeysIfNeeded edited the registry, so it can skip the edit while
        /// the flag is unchanged. It stays null until the first call in which both Outlook and the
        /// plugin are detected.
        /// </summary>
        private static bool? LastSeenEmailEncryptionAvailability = null;

        /// <summary>
        /// Keys into the executable-name table in GetOfficeVersions.
        /// </summary>
        private enum OfficeApp { Word, Excel, PowerPoint }

		/// <summary>
		/// Checks the DLL under LocalApplicationData and the Addins key under HKCU. DLL and key
		/// give Installed, unless LoadBehavior is readable and not 3: the value 2 gives
		/// HKLMSetError and any other value gives LoadBehaviourError. DLL without a key gives
		/// InstalledButNotAdded. No DLL gives NotInstalled, whatever the registry holds. Running
		/// from Program Files short-circuits to Installed without checking anything.
		/// </summary>
		public static OutlookInstallationResult IsOutlookPluginInstalled()
        {
            if (ContextEnvironment.IsRunningFromProgramFiles)
            {
                return OutlookInstallationResult.Installed;
            }
            try
            {
                // MyPath.Combine is a project helper. The relative path is fixed, so only the
                // user's LocalApplicationData folder varies.
                var dllExists = File.Exists(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Zenlavo\Zenlavo for Outlook\ZenlavoOutlookAddIn.dll"));
                // Either key name counts for presence, but GetLoadBehavior reads only the "Zenlavo"
                // key. If only ZenlavoOutlookAddIn exists, the LoadBehavior check sees -1 and
                // passes.
                bool loadBehaviorExistsInCU = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins\ZenlavoOutlookAddIn") != null || Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins\Zenlavo") != null;

				if (dllExists && loadBehaviorExistsInCU)
				{
					// Reached only when both the DLL and an Addins key exist, so a plugin with
					// only one of them never reports a LoadBehavior error.
					var loadBehaviour = GetLoadBehavior();
					if (loadBehaviour != -1 && !AcceptedLoadBehaviorValues.Contains(loadBehaviour))
					{
						// Wrong LoadBehavior
						return loadBehaviour == 2 ? OutlookInstallationResult.HKLMSetError : OutlookInstallationResult.LoadBehaviourError;
					}
				}
				// The nested ternary resolves to Installed for DLL and key, InstalledButNotAdded
				// for DLL only, and NotInstalled whenever the DLL is missing.
				return dllExists ? loadBehaviorExistsInCU ? OutlookInstallationResult.Installed : OutlookInstallationResult.InstalledButNotAdded : OutlookInstallationResult.NotInstalled;
            }
            catch (Exception ex)
            {
                // The log task is not awaited. Any detection failure, such as a registry access
                // error, is reported as NotInstalled.
                App.Current.Logger.LogErrorAsync("Failed to detect outlook addin install!", ex);
                return OutlookInstallationResult.NotInstalled;
            }
        }

        #region Private

        /// <summary>
        /// Returns the LoadBehavior DWORD from the "Zenlavo" Addins key. If the key is missing, the
        /// value is missing or the value is not an int, it returns -1, because unboxing null or
        /// another type throws and the exception is swallowed.
        /// </summary>
        private static int GetLoadBehavior()
        {
            try
            {
                // Reads the same Addins key that SetLoadBehavior writes, so a repair in
                // FixValuesIfNeeded is confirmed by the next read.
                RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins\Zenlavo");
                if (myRegKey != null)
                {
                    return (int)myRegKey.GetValue("LoadBehavior");
                }
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// For Office registry versions 14.0 through 17.0, opens Outlook\Resiliency\DisabledItems
        /// for writing and deletes every value in it, not only entries for this add-in. Each
        /// version has its own try block, so a missing or locked key for one version does not stop
        /// the others.
        /// </summary>
        private static void CheckAndDeleteDisabledItems()
        {
            var versions = new string[] { "14.0", "15.0", "16.0", "17.0" };
            foreach (var version in versions)
            {
                try
                {
                    // The second argument opens the key writable. Without it, DeleteValue would
                    // throw and the empty catch would hide the failure.
                    var myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + version + @"\Outlook\Resiliency\DisabledItems", true);
                    if (myRegKey != null)
                    {
                        foreach (var disabled in myRegKey.GetValueNames())
                        {
                            myRegKey.DeleteValue(disabled);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns true only when the "Zenlavo" Addins key exists and the write succeeds. It never
        /// creates the key.
        /// </summary>
        private static bool SetLoadBehavior(int newBehavior)
        {
            try
            {
                // The key is opened writable but never created here. If the Addins key is missing,
                // the method returns false and nothing is written.
                RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\Addins\Zenlavo", true);

                if (myRegKey != null)
                {
                    // The int overload of SetValue stores a DWORD, which matches the (int)
                    // unboxing in GetLoadBehavior.
                    myRegKey.SetValue("LoadBehavior", newBehavior);
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }
        #endregion

        #region Outlook installation
        /// <summary>
        /// Makes sure HKCU\SOFTWARE\Microsoft\VSTO\Security\Inclusion has the subkey named
        /// SecurityInclusionGuid, holding the PublicKey and Url values. An existing subkey is left
        /// as it is and its values are not refreshed. Errors, including the explicit throw below,
        /// are caught and logged, so callers such as InstallOrUpdate continue either way.
        /// </summary>
        public static void PrepareOutlookInstall(bool called = false)
        {
            try
            {
                using RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", true);
                // When the parent key is missing, the first pass only creates it and returns. The
                // call then repeats once with called set to true, so the second pass opens the new
                // key and adds the subkey. The flag stops the recursion after that single retry.
                if (myRegKey == null)
                {
                    Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (!called)
                    {
                        PrepareOutlookInstall(true);
                    }
                    return;
                }
                // All() is true for an empty subkey list, so a freshly created Inclusion key
                // always gets the subkey.
                if (myRegKey.GetSubKeyNames().All(x => x != SecurityInclusionGuid))
                {
                    var key = myRegKey.CreateSubKey(SecurityInclusionGuid);
                    if (key != null)
                    {
                        key.SetValue("PublicKey", VSTOPublicKey, RegistryValueKind.String);
                        var zenlavoVstoPath = "file:///" + IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Zenlavo/Zenlavo for Outlook//ZenlavoOutlookAddIn.vsto")
                                                                    .Replace('\\', '/');
                        key.SetValue("Url", zenlavoVstoPath, RegistryValueKind.String);
                    }
                    else
                    {
                        // Caught by the catch of this same method and only logged.
                        throw new Exception("Cannot create own security inclusion!");
                    }
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to add security inclusion guid! ", ex);
            }
        }
        /// <summary>
        /// Removes the current and old inclusion subkeys with their whole trees, while the
        /// Inclusion key and any other subkeys stay. A missing Inclusion key means there is nothing
        /// to do.
        /// </summary>
        public static void CleanOutlookInstall()
        {
            try
            {
                // Delete the registry entry for the Security Inclusion Guid
                // Do not delete it only for Vsto Security subkey because office apps can stuck in a suddenly started loop
                using RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", true);

                if (myRegKey == null) { return; }

                // The names are collected before the loop, so deleting subkeys while iterating
                // does not change the array being walked.
                var guids = myRegKey.GetSubKeyNames();

                foreach (var guid in guids)
                {
                    if (guid == SecurityInclusionGuid || OldSecurityInclusionGuids.Contains(guid))
                    {
                        myRegKey.DeleteSubKeyTree(guid);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to remove security inclusion guid! " + ex.Message, ex);
            }
        }

        #endregion

		/// <summary>
		/// Wraps the version state's enum name, for example "Deprecated", as the Info text of a
		/// VersionInfo message.
		/// </summary>
		internal static VersionInfo GetOutlookAddinVersionMessage()
        {
            return new VersionInfo { Info = GetOutlookAddinVersionState().ToString() };
        }

		/// <summary>
		/// A DLL under Program Files (x86) counts as UpToDate without a version check. Otherwise
		/// the LocalApplicationData DLL version decides: no readable version gives NotInstalled, a
		/// version below Consts.MinimumOutlookVersion gives Unsupported, a version from the minimum
		/// up to but not including Consts.LatestOutlookVersion gives Deprecated, and anything
		/// higher gives UpToDate.
		/// </summary>
		internal static OutlookVersionStates GetOutlookAddinVersionState()
        {
            if (File.Exists(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Zenlavo\OutlookAddIn\ZenlavoOutlookAddIn.dll")))
            {
                return OutlookVersionStates.UpToDate;
            }
            var outlookAddinVersion = GetOutlookVersion();
            if (outlookAddinVersion == null) return OutlookVersionStates.NotInstalled;
            if (outlookAddinVersion >= Consts.MinimumOutlookVersion)
            {
                return outlookAddinVersion < Consts.LatestOutlookVersion ? OutlookVersionStates.Deprecated : OutlookVersionStates.UpToDate;
            }
            return OutlookVersionStates.Unsupported;
        }

		private static Version GetOutlookVersion()
        {
            try
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                                                @"Zenlavo\Zenlavo for Outlook\ZenlavoOutlookAddIn.dll"));
                return Version.Parse(versionInfo.FileVersion);
            }
            catch
            {
                return null;
            }
        }

		/// <summary>
		/// Returns 0 when nothing is uninstalled, otherwise the exit code of msiexec. The call
		/// blocks until msiexec exits. With onlyOldAdmin set, versions whose Build or Revision is
		/// 18 or higher are left in place.
		/// </summary>
		public static int UninstallOutlook(bool onlyOldAdmin)
        {
            // A Program Files (x86) DLL reports UpToDate, not NotInstalled, so this check passes
            // and the per-user version lookup below decides instead.
            if (GetOutlookAddinVersionState() == OutlookVersionStates.NotInstalled)
            {
                return 0; // Not installed = not our problem.
            }

            // Versions missing from versionAndGuid cannot be uninstalled by GUID, so they are
            // treated the same as not installed.
            var currentVersion = GetOutlookVersion();
            if (currentVersion == null || !versionAndGuid.ContainsKey(currentVersion.ToString()))
            {
                return 0; // Not installed = not our problem.
            }

            // Outlook addin is installed
            // -------------------------
            // Delete 15.15 and 15.16 to be sure they are cleanly deleted too
            Clean1516();

            // Clean1516 may have removed the installed plugin, so the state and version are read
            // again before choosing a GUID.
            if (GetOutlookAddinVersionState() == OutlookVersionStates.NotInstalled)
            {
                return 0; // Not installed = not our problem.
            }

            currentVersion = GetOutlookVersion();
            if (currentVersion == null || !versionAndGuid.ContainsKey(currentVersion.ToString()))
            {
                return 0; // Not installed = not our problem.
            }

            if (onlyOldAdmin)
            {
                if (currentVersion.Build >= 18 || currentVersion.Revision >= 18)
                {
                    return 0;// Not the old one = not our problem.
                }
            }

            // Outlook admin plugin needs to be uninstalled
            // ----------------------------
            var MSIGuid = versionAndGuid[currentVersion.ToString()];
            // msiexec /X with the mapped GUID and /quiet. CreateNoWindow keeps a console from
            // showing.
            ProcessStartInfo processInfo = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                UseShellExecute = false,
                CreateNoWindow = true,
                Arguments = "/X " + MSIGuid + " /quiet",
                Verb = "runas"
            };
            Process uninstall = new Process() { StartInfo = processInfo };
            uninstall.Start();
            // Blocks the calling thread until msiexec exits. CheckAndUpdatePlugin runs this
            // through Dispatcher.Invoke, so the UI thread waits as well.
            uninstall.WaitForExit();
            int errorCode = uninstall.ExitCode;
            if (errorCode != 0)
            {
                App.Current.Logger.LogErrorAsync("Failed to uninstall older outlook addin version " + currentVersion + " because of exit code " + errorCode + "!");
            }

            // A nonzero code is logged above and returned as well. Callers in the shown code
            // ignore it.
            return errorCode;
        }

        /// <summary>
        /// Runs msiexec quietly for two table entries, one for i = 15 and one for i = 16, waiting
        /// for each, and ignores the exit codes. The arguments come out as "/q /X{GUID}", with no
        /// space after /X.
        /// </summary>
        private static void Clean1516()
        {
            for (var i = 15; i < 17; i++)
            {
				// versionAndGuid is a Dictionary<string, string>, x.Key is the version
				var value = versionAndGuid.First(x => x.Key.Contains(i.ToString())).Value;
				ProcessStartInfo processInfo = new ProcessStartInfo()
                {
                    FileName = "msiexec.exe",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = "/q /X" + value,
                    Verb = "runas",
                };
                Process uninstall = new Process() { StartInfo = processInfo };
                uninstall.Start();
                uninstall.WaitForExit();
            }
        }
        #region Private
        /// <summary>
        /// Writes the string "0" under the plugin identifier in the Office 16.0 Outlook policy
        /// AddinList. CheckAndUpdatePlugin calls it when policy disables the plugin.
        /// </summary>
        private static void DisableInstalledOutlook()
        {
            // Registry.SetValue creates the policy key path if it does not exist yet.
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Policies\Microsoft\Office\16.0\Outlook\Resiliency\AddinList", OUTLOOK_PLUGIN_IDENTIFIER, "0", RegistryValueKind.String);
        }
        #endregion

        /// <summary>
        /// Decides the plugin action from cached userspace settings. An installed plugin is
        /// disabled by policy when running from Program Files, uninstalled when policy or a feature
        /// flag demands removal, repaired and then reinstalled when older than
        /// Consts.LatestOutlookVersion, and left alone when current. A missing plugin is installed
        /// only when an update is forced and removal is not requested. The form-region value is
        /// synced first in every case.
        /// </summary>
        internal static void CheckAndUpdatePlugin(bool isFirstStart)
        {
            var userspace = SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState;
            var isEncryptionFromEmailEnabled = userspace.OutlookPluginConvertAttachments;

            var isPolicyDisabled = userspace.DesktopOutlookPluginInstallMode == UserspaceState.Types.DesktopOutlookPluginInstallMode.Explicitdisable;
            var isFlaggedForRemove = userspace.HasAutoOutlookPluginInstallDisabledFeatureFlag();
            // Either signal alone forces removal. Policy disablement also takes the earlier
            // disable branch when running from Program Files.
            var forceRemove = isPolicyDisabled || isFlaggedForRemove;

            var currentVersion = GetOutlookVersion();

            // An install is forced on first start, when attachment conversion is on, or when the
            // policy install mode is Forceinstall. Otherwise a missing plugin is never installed
            // automatically.
            var isForceUpdate = isFirstStart || isEncryptionFromEmailEnabled || userspace.DesktopOutlookPluginInstallMode == UserspaceState.Types.DesktopOutlookPluginInstallMode.Forceinstall;
            var pluginInstalled = currentVersion != null;

            AddOrRemoveFormRegionsKeysIfNeeded(userspace);

            if (pluginInstalled)
            {
                var isOldPlugin = currentVersion.Build < 17 || currentVersion.Revision < 17;
                // Only the Program Files case is disabled through policy. Elsewhere, a policy
                // disable falls through to the uninstall branch with source "policy".
                if (isPolicyDisabled && ContextEnvironment.IsRunningFromProgramFiles)
                {
                    App.Current.Logger.LogAsync("Automatically disabling Outlook plugin because of policy").FireAndForgetUnsafeAsync();
                    DisableInstalledOutlook();
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Disabled, new Dictionary<string, string> { { "source", "policy" } }, false);
                    return;
                }
                else if (forceRemove)
                {
                    App.Current.Logger.LogAsync("Automatically unistalling Outlook plugin").FireAndForgetUnsafeAsync();
                    // Invoke runs the uninstall on the UI thread and blocks until msiexec
                    // finishes. Its exit code is discarded, and the metric below is logged
                    // regardless of the result.
                    App.Current.Dispatcher.Invoke(() => { UninstallOutlook(isOldPlugin); });
                    var source = isPolicyDisabled ? "policy" : "feature_flag";
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Uninstalled, new Dictionary<string, string> { { "source", $"{source}" } }, false);
                    return;
                }
                else if (currentVersion < Consts.LatestOutlookVersion)
                {
					// Repairs LoadBehavior and clears Outlook's disabled-items list before the
					// update, then execution falls through to InstallOrUpdate.
					FixValuesIfNeeded();

                    if (isOldPlugin)
                    {
                        App.Current.Dispatcher.Invoke(() =>
                        {
                            // Passing true limits the uninstall to versions with Build and
                            // Revision below 18.
                            UninstallOutlook(true);
                        });
                    }
                }
                else
                {
                    return;
                }
            }
            else if (!isForceUpdate || forceRemove)
            {
                return;
            }

            App.Current.Logger.LogAsync("Automatically installing Outlook plugin", Log.Types.Severity.Info, new Dictionary<string, string> { { "PreviousVersion", currentVersion?.ToString() }, { "Forced", isForceUpdate.ToString() } }).FireAndForgetUnsafeAsync();

            // Despite its name, this holds the installer's exit code: 0 means success, and -1 or
            // any other nonzero value means failure.
            var isSucceeded = InstallOrUpdate();
            // The balloon appears only after a nonzero result when a version had been found before
            // the install, so first installs never show it.
            if (isSucceeded != 0 && currentVersion != null)
            {
                SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Resources.Outlook_NewVersionTooltipHeader,
                Resources.Outlook_NewVersionTooltipDescription,
                () =>
                {
                    // Clicking the balloon opens the Marketplace page when the user has that tab,
                    // otherwise the settings view.
                    if (userspace.HasMarketplaceTab())
                    {
                        SimpleIoc.Default.GetInstance<INavigationService>().NavigateAsync(Pages.Marketplace).FireAndForgetQuietAsync();
                    }
                    else
                    {
                        SimpleIoc.Default.GetInstance<INavigationService>().OpenSettingsAsync(MetricsSource.SystemMenu).FireAndForgetQuietAsync();
                    }

                }, millisecondsDelay: -1);
            }
        }

		/// <summary>
		/// Checks whether the Outlook.Application COM ProgID is registered. GetTypeFromProgID
		/// returns null for an unknown ProgID, and any exception is logged and treated as not
		/// installed.
		/// </summary>
		public static bool IsOutlookInstalled()
        {
            try
            {
                return Type.GetTypeFromProgID("Outlook.Application") != null;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to check if Microsoft Outlook is installed", ex).FireAndForgetUnsafeAsync();
                return false;
            }
        }

        #region Configure Outlook

        /// <summary>
        /// Runs the repairs only when IsOutlookPluginInstalled gives Installed, HKLMSetError or
        /// LoadBehaviourError. It resets a wrong LoadBehavior to 3 and clears every Outlook
        /// DisabledItems entry. Each step has its own try block, so failures are swallowed and the
        /// second step still runs.
        /// </summary>
        private static void FixValuesIfNeeded()
        {
            var pluginInstalled = IsOutlookPluginInstalled();

            if (pluginInstalled != OutlookInstallationResult.InstalledButNotAdded
                && pluginInstalled != OutlookInstallationResult.NotInstalled)
            {
                try
                {
                    var loadBehaviour = GetLoadBehavior();
                    if (loadBehaviour != -1 && !AcceptedLoadBehaviorValues.Contains(loadBehaviour))
                    {
                        App.Current.Logger.LogErrorAsync("LoadBehavior was incorrect value (" + loadBehaviour + "). Setting to 3...");
                        // The boolean result is ignored. If the Addins key disappeared since the
                        // read, nothing is written.
                        SetLoadBehavior(3);
                    }
                }
                catch
                {
                }
                try
                {
                    CheckAndDeleteDisabledItems();
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Outlook InstallerAddin

        /// <summary>
        /// Writes the embedded installer to the default app directory, verifies it, runs it
        /// silently and waits for it to finish. It returns the installer's exit code, or -1 when
        /// the old file cannot be deleted, the unpack fails, verification fails, the process cannot
        /// start, or an exception occurs.
        /// </summary>
        internal static int InstallOrUpdate()
        {
            var installer = FileResources.ZenlavoForOutlookInstaller;
            var installerFile = $"{CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory)}ZenlavoForOutlookInstaller.exe";
            try
            {
                // The old copy is removed first, so the write below never leaves stale trailing
                // bytes from a longer earlier file.
                if (File.Exists(installerFile))
                {
                    File.Delete(installerFile);
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to delete old installer!", ex).FireAndForgetQuietAsync();
                return -1;
            }

            try
            {
                // Writes the VSTO trust entry before the installer runs. Its own errors are logged
                // and do not stop the install.
                PrepareOutlookInstall();

                using (var stream = new FileStream(installerFile, FileMode.OpenOrCreate))
                {
                    stream.Write(installer, 0, installer.Length);
                }

                if (!File.Exists(installerFile))
                {
                    App.Current.Logger.LogErrorAsync("Failed to unpack outlook installer, file not found!").FireAndForgetQuietAsync();
                    return -1;
                }

                bool verified = false;
                // Up to ten checks, with a 3-second sleep after each failure, including the last.
                // In the worst case the thread blocks for about 30 seconds before returning -1.
                for (int i = 0; i < 10; i++)
                {
                    verified = UpdateHelpers.VerifyUpdate(installerFile) == UpdateVerificationResult.NoError;
                    if (verified) break;
                    Thread.Sleep(3000);
                }

                if (!verified)
                {
                    App.Current.Logger.LogErrorAsync("Failed to verify add-in!").FireAndForgetQuietAsync();
                    return -1;
                }

                // /s = silent
                var outlookProcess = Process.Start($"\"{installerFile}\"", $"/s /v\"/quiet /qn\"");
                if (outlookProcess == null)
                {
                    App.Current.Logger.LogErrorAsync("Failed to start outlook update, process is null!").FireAndForgetQuietAsync();
                    return -1;
                }
                outlookProcess.WaitForExit();
                var exitCode = outlookProcess.ExitCode;
                if (exitCode != 0)
                {
                    App.Current.Logger.LogErrorAsync($"Failed to update outlook add-in, return value is {outlookProcess.ExitCode}!").FireAndForgetQuietAsync();
                }
                else
                {
                    // IOHelpers is an alias for this same class. The restart notices are sent only
                    // after a successful install.
                    if (IOHelpers.IsOutlookRunning())
                    {
                        SimpleIoc.Default.GetInstance<IOutlookService>().NotifyUserAboutPluginRestartIfNeeded().FireAndForgetQuietAsync();
                        RequestRestartOutlookIfNeeded();
                    }
                    // Runs after every zero exit code, whether Outlook is running or not.
                    AddLoadSlownessExclusion();
                }

                return exitCode;
            }
            catch (Exception ex)
            {
                try
                {
                    App.Current.Logger.LogErrorAsync("Failed to unpack outlook installer!", ex).FireAndForgetQuietAsync();
                }
                catch
                {
                }
            }

            // Reached only through the outer catch, so any exception becomes -1.
            return -1;
        }

        /// <summary>
        /// Keeps the FormRegions value under IPM.Note in step with the email-encryption feature
        /// flag. When the flag is on, it writes the value and asks Outlook to restart; when it is
        /// off, it deletes the value if present. It does nothing unless Outlook and the plugin both
        /// report installed.
        /// </summary>
        public static void AddOrRemoveFormRegionsKeysIfNeeded(UserspaceState userspace)
        {
            if (IsOutlookInstalled() && IsOutlookPluginInstalled() == OutlookInstallationResult.Installed)
            {
                // When the flag matches the last value this method acted on, the registry edit is
                // skipped, so repeated calls do not request repeated restarts.
                if (LastSeenEmailEncryptionAvailability != null)
                {
                    if (LastSeenEmailEncryptionAvailability.Value == userspace.HasEmailEncryptionFeatureFlag())
                    {
                        return;
                    }
                }
                // The cache is updated before the registry write, so a failed write is not retried
                // until the flag changes.
                LastSeenEmailEncryptionAvailability = userspace.HasEmailEncryptionFeatureFlag();
                try
                {
                    if (userspace.HasEmailEncryptionFeatureFlag())
                    {
                        // Writes the value "=Zenlavo" under the name
                        // "ZenlavoOutlookAddIn.FormRegionHelper".
                        string formRegion = $"={OUTLOOK_PLUGIN_IDENTIFIER}";
                        Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\Outlook\FormRegions\IPM.Note", $@"{OUTLOOK_PLUGIN_IDENTIFIER}OutlookAddIn.FormRegionHelper", formRegion, RegistryValueKind.String);
                        RequestRestartOutlookIfNeeded();
                    }
                    else
                    {
                        using RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\Outlook\FormRegions\IPM.Note\", true);
                        if (myRegKey != null)
                        {
                            var subkeyNames = myRegKey.GetValueNames();
                            var keyName = $@"{OUTLOOK_PLUGIN_IDENTIFIER}OutlookAddIn.FormRegionHelper";

                            // Value names are matched exactly, so a value with different casing is
                            // left in place.
                            if (subkeyNames.Contains(keyName))
                            {
                                myRegKey.DeleteValue(keyName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The log task is not awaited, and the cache already holds the new flag.
                    App.Current.Logger.LogErrorAsync($"Failed to edit FormRegions keys in Reg", ex);
                }
            }
        }

        #region OutlookControl
        /// <summary>
        /// Shows Outlook. With no explorer windows, it starts outlook.exe. Otherwise it calls
        /// Display on each existing explorer. It throws OutlookNotInstalledException when the COM
        /// ProgID is missing, and a plain exception when Process.Start returns null.
        /// </summary>
        public static async Task OpenOutlookAsync()
        {
            if (!IsOutlookInstalled())
            {
                throw new OutlookNotInstalledException();
            }

            var application = await SimpleIoc.Default.GetInstance<IOutlookInteropService>().GetOutlookApplicationObjectAsync();

            // An Explorer is an open Outlook main window, so a count of zero means Outlook has no
            // window to bring forward.
            if (application.Explorers.Count == 0)
            {
                if (Process.Start("outlook.exe") == null)
                {
                    throw new Exception("failed to start outlook");
                }
            }
            else
            {
                foreach (Microsoft.Office.Interop.Outlook.Explorer explorer in application.Explorers)
                {
                    explorer.Display();
                }
            }
        }

        /// <summary>
        /// Quits the running Outlook through interop, waits for the current user's OUTLOOK
        /// processes to end, then reopens it. If Outlook is not running, it only opens it.
        /// </summary>
        public static async Task RestartOutlookAsync()
        {
            if (!IsOutlookInstalled())
            {
                throw new OutlookNotInstalledException();
            }
            if (IsOutlookRunning())
            {
                var outlookApplication = await SimpleIoc.Default.GetInstance<IOutlookInteropService>().GetOutlookApplicationObjectAsync();
                outlookApplication.Quit();
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Polls every 100 ms for up to 30 seconds, roughly 300 checks. On timeout, the
                    // method returns without reopening Outlook. An exception while polling is
                    // swallowed and the method goes on to reopen.
                    while (Process.GetProcessesByName("OUTLOOK").Where(process => process.GetProcessOwner().EndsWith(Environment.UserName)).Count() > 0)
                    {
                        if (stopwatch.ElapsedMilliseconds > 1000 * 30)
                        {
                            stopwatch.Stop();
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    stopwatch.Stop();
                }
            }
            await OpenOutlookAsync();
        }

        /// <summary>
        /// Sends the restart notice only when Outlook is installed, the plugin reports Installed,
        /// and an Outlook process of this user is running. Otherwise it returns silently.
        /// </summary>
        public static void RequestRestartOutlookIfNeeded()
        {
            if (!IsOutlookInstalled())
            {
                return;
            }
            if (IsOutlookPluginInstalled() != OutlookInstallationResult.Installed)
            {
                return;
            }
            if (!IsOutlookRunning())
            {
                return;
            }
            SimpleIoc.Default.GetInstance<IOutlookService>().SendRestartRequired();
        }

        #endregion

        /// <summary>
        /// For Office registry versions 14.0, 15.0 and 16.0, writes DWORD 1 under the plugin
        /// identifier in Outlook\Resiliency\DoNotDisableAddinList. Registry.SetValue creates
        /// missing keys, and a failure for one version is logged without stopping the others.
        /// </summary>
        private static void AddLoadSlownessExclusion()
        {
            for (int i = 14; i < 17; i++)
            {
                try
                {
                    Registry.SetValue($@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\{i}.0\Outlook\Resiliency\DoNotDisableAddinList", OUTLOOK_PLUGIN_IDENTIFIER, 1, RegistryValueKind.DWord);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogErrorAsync($"Failed to add resiliency exception for outlook {i}.0!", ex);
                }
            }
        }

        internal static bool IsOutlookRunning()
        {
            return Process.GetProcessesByName("OUTLOOK").Where(process => process.GetProcessOwner().EndsWith(Environment.UserName)).Count() > 0;
        }
        #endregion

        /// <summary>
        /// Combines three detection sources with OR for Office 2010, 2013 and 2016 in both
        /// bitnesses: fixed executable paths on drive C, HKLM InstallRoot Path values and Virtual
        /// keys, and MSI product entries under the S-1-5-18 UserData key. It then folds the x64
        /// flags into x86 on a 32-bit OS and returns result.GetResult().
        /// </summary>
        public static List<string> GetOfficeVersions()
        {
            var result = new OfficeVersions();

            // Legacy

            var bits = new Dictionary<OfficeApp, string> { { OfficeApp.Word, "WINWORD.EXE" }, { OfficeApp.Excel, "EXCEL.EXE" }, { OfficeApp.PowerPoint, "POWERPNT.EXE" } };
            // The interpolated literals only assemble a path. This one becomes c:\Program Files
            // (x86)\Microsoft Office\Office14\WINWORD.EXE. The 2016 probes insert "root" before
            // Office16.
            result.Word2010X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"14"}\{bits[OfficeApp.Word]}");
            result.Excel2010X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"14"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2010X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"14"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2010X86 = result.Word2010X86 || result.Excel2010X86 || result.PowerPoint2010X86;

            result.Word2010X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"14"}\{bits[OfficeApp.Word]}");
            result.Excel2010X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"14"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2010X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"14"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2010X64 = result.Word2010X64 || result.Excel2010X64 || result.PowerPoint2010X64;

            result.Word2013X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"15"}\{bits[OfficeApp.Word]}");
            result.Excel2013X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"15"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2013X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\Office{"15"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2013X86 = result.Word2013X86 || result.Excel2013X86 || result.PowerPoint2013X86;

            result.Word2013X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"15"}\{bits[OfficeApp.Word]}");
            result.Excel2013X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"15"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2013X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\Office{"15"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2013X64 = result.Word2013X64 || result.Excel2013X64 || result.PowerPoint2013X64;

            result.Word2016X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.Word]}");
            result.Excel2016X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2016X86 = IsFileExists($@"c:\Program Files{" (x86)"}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2016X86 = result.Word2016X86 || result.Excel2016X86 || result.PowerPoint2016X86;

            result.Word2016X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.Word]}");
            result.Excel2016X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.Excel]}");
            result.PowerPoint2016X64 = IsFileExists($@"c:\Program Files{""}\Microsoft Office\root\Office{"16"}\{bits[OfficeApp.PowerPoint]}");
            result.Office2016X64 = result.Word2016X64 || result.Excel2016X64 || result.PowerPoint2016X64;

            // Registry

            result.Office2010X86 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"14"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;
            result.Office2010X64 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"14"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;

            result.Office2013X86 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"15"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;
            result.Office2013X64 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"15"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;

            result.Office2016X86 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"16"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;
            result.Office2016X64 |= RegistryHelper.GetValueSafe($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"16"}.0\Common\InstallRoot", "Path", RegistryView.Registry64) != null;

            // A Virtual subkey under InstallRoot counts as an install on its own, even without a
            // Path value.
            result.Office2010X86 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"14"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);
            result.Office2010X64 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"14"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);

            result.Office2013X86 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"15"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);
            result.Office2013X64 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"15"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);

            result.Office2016X86 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{"Wow6432Node\\"}Microsoft\Office\{"16"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);
            result.Office2016X64 |= RegistryHelper.IsKeyExist($@"HKEY_LOCAL_MACHINE\SOFTWARE\{""}Microsoft\Office\{"16"}.0\Common\InstallRoot\Virtual", RegistryView.Registry64);

            var officeKeys = new string[0];
            RegistryHelper.KeyAction($@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\", key =>
            {
                // Keeps product subkeys whose upper-cased name ends with "F01FEC". If KeyAction
                // never invokes the callback, officeKeys stays empty and no versions are added.
                officeKeys = key.GetSubKeyNames().Where(x => x.ToUpper().EndsWith("F01FEC")).ToArray();
            }, RegistryView.Registry64);
            var versions = officeKeys.Select(officeKey =>
            {
                var path = $@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\{officeKey}\InstallProperties";
                var name = RegistryHelper.GetValueSafe(path, "DisplayName", RegistryView.Registry64) as string;
                var version = RegistryHelper.GetValueSafe(path, "DisplayVersion", RegistryView.Registry64) as string;
                // Set before the filter below, so result.Version ends up as the DisplayVersion of
                // the last product key read, whether or not that key passed the filter.
                result.Version = version;
                var location = RegistryHelper.GetValueSafe(path, "InstallLocation", RegistryView.Registry64) as string;
                return new { name, version, location };
            }).Where(x => x.name != null && x.version != null && x.location != null && x.name.StartsWith("Microsoft Office", StringComparison.InvariantCultureIgnoreCase)).ToArray();
            // The trailing backslash separates the bitnesses. For example, "C:\Program Files
            // (x86)\Microsoft Office\" contains "\Program Files (x86)\" but not "\Program Files\",
            // so it counts as x86 only.
            result.Office2010X86 |= versions.Any(x => x.version.StartsWith("14.0") && x.location.Contains(@"\Program Files (x86)\"));
            result.Office2010X64 |= versions.Any(x => x.version.StartsWith("14.0") && x.location.Contains(@"\Program Files\"));
            result.Office2013X86 |= versions.Any(x => x.version.StartsWith("15.0") && x.location.Contains(@"\Program Files (x86)\"));
            result.Office2013X64 |= versions.Any(x => x.version.StartsWith("15.0") && x.location.Contains(@"\Program Files\"));
            result.Office2016X86 |= versions.Any(x => x.version.StartsWith("16.0") && x.location.Contains(@"\Program Files (x86)\"));
            result.Office2016X64 |= versions.Any(x => x.version.StartsWith("16.0") && x.location.Contains(@"\Program Files\"));

            // On 32-bit Windows, the plain Program Files folder and the non-Wow6432Node registry
            // path hold 32-bit Office. Every x64 flag is therefore merged into its x86 flag and
            // then cleared.
            if (!Environment.Is64BitOperatingSystem)
            {
                result.Word2010X86 |= result.Word2010X64;
                result.Excel2010X86 |= result.Excel2010X64;
                result.PowerPoint2010X86 |= result.PowerPoint2010X64;
                result.Office2010X86 |= result.Office2010X64;

                result.Word2013X86 |= result.Word2013X64;
                result.Excel2013X86 |= result.Excel2013X64;
                result.PowerPoint2013X86 |= result.PowerPoint2013X64;
                result.Office2013X86 |= result.Office2013X64;

                result.Word2016X86 |= result.Word2016X64;
                result.Excel2016X86 |= result.Excel2016X64;
                result.PowerPoint2016X86 |= result.PowerPoint2016X64;
                result.Office2016X86 |= result.Office2016X64;

                result.Word2010X64 = false;
                result.Excel2010X64 = false;
                result.PowerPoint2010X64 = false;
                result.Office2010X64 = false;

                result.Word2013X64 = false;
                result.Excel2013X64 = false;
                result.PowerPoint2013X64 = false;
                result.Office2013X64 = false;

                result.Word2016X64 = false;
                result.Excel2016X64 = false;
                result.PowerPoint2016X64 = false;
                result.Office2016X64 = false;
            }

            return result.GetResult();
        }

        /// <summary>
        /// Wraps File.Exists and logs every probe as "yes" or "no". The log tasks are not awaited,
        /// and an exception is logged and reported as false.
        /// </summary>
        public static bool IsFileExists(string fn)
        {
            try
            {
                var result = File.Exists(fn);
                App.Current.Logger.LogAsync($"IsFileExists: {fn} => {(result ? "yes" : "no")}");
                return result;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogAsync($"Exception while checking file existence: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Results of GetOutlookAddinVersionState, sent as text by GetOutlookAddinVersionMessage.
        /// UninstallOutlook proceeds only when the state is not NotInstalled.
        /// </summary>
        internal enum OutlookVersionStates
        {
            UpToDate,
            Deprecated,
            Unsupported,
            NotInstalled,
        }
    }
}
