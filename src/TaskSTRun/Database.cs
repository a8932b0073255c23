/*
 * Picks a display color for a process, a loaded module or a path string by testing that path
 * against the string lists held in this class. Each public Get method first obtains a path, then
 * runs the same ordered checks, and the first hit wins: genericDetection gives Red, Avs gives
 * BlueViolet, whiteList gives Green, and suspicious folder names or a parent folder listed in
 * suspExactPath give SaddleBrown. Anything unmatched, and any failure to read the path, gives
 * Gray. IsPartOf does case-insensitive substring tests. isLaunchedFrom instead compares only a
 * file's immediate parent folder for equality. The lists are public instance fields built at
 * construction, so no call order is needed beyond creating the object.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Drawing;

namespace TaskSTRun
{
    /// <summary>
    /// The only state is the five public string arrays, created per instance when the object is
    /// constructed. The methods read whatever the arrays hold at call time, so a caller that
    /// replaces or edits one changes later results. Avs and whiteList are declared after the
    /// methods, but as field initializers they are already set before any method runs. Several
    /// lists hold duplicate entries; these only cost one extra comparison, because matching stops
    /// at the first hit.
    /// </summary>
    public class Database
    {

        /// <summary>
        /// Colors a loaded module by its file path. Unlike GetColorByProcess, it has no special
        /// case for the process running this code. Failures to get the path end in Gray rather than
        /// an exception, and an expanded path then goes through the same cascade as the other two
        /// Get methods.
        /// </summary>
        public Color GetColorByProcessModule(ProcessModule pm)
        { 
            // A null module cannot be classified, so it gets the neutral Gray instead of throwing
            // when FileName is read.
            if(pm == null){ return Color.Gray; }
            // Starts empty only so the variable is definitely assigned; every path that reaches
            // the checks has overwritten it with the result of ExpandPath.
            string fname = "";
            // The catch takes any exception, whether from reading FileName or from ExpandPath, and
            // ends with Gray. That is the same color as an unmatched path, so an unreadable module
            // and an unknown one look alike.
            try{ 
                fname = SharpUtils.FileUtils.ExpandPath(pm.FileName);
            }catch(Exception){ return Color.Gray; }

            // Order decides the result when lists overlap. Example: c:\program files\windows
            // defender\x.exe contains the Avs entry "windows defender" and also the whiteList
            // entry ":\program files\windows". Avs is tested first, so the result is BlueViolet.
            // Likewise, a whitelisted file inside a folder named in suspicious is Green, because
            // whiteList is tested before suspicious. The same cascade is written out in all three
            // Get methods, so a change to its order must be repeated in each.
            if (IsPartOf(genericDetection, fname)) 
            { return Color.Red; }
            
            else if (IsPartOf(Avs, fname))
            { return Color.BlueViolet; }
            
            else if (IsPartOf(whiteList, fname))
            { return Color.Green; }
            
            else if (IsPartOf(suspicious, fname) || isLaunchedFrom(suspExactPath, fname))
            { return Color.SaddleBrown; }
            
            else{ return Color.Gray; }

        }

        /// <summary>
        /// Matched by IsPartOf as case-insensitive substrings anywhere in the path. Entries wrapped
        /// in backslashes only hit a whole folder name. Example: an entry "\abc\" matches
        /// c:\x\abc\a.exe but not c:\x\abcd\a.exe, since the closing backslash must follow
        /// directly. The last entry is a full file path without its drive letter, so it matches
        /// that one file on any drive.
        /// </summary>
        public string[] genericDetection =new string[]{ 
                                                            "\\Ask\\",
                                                            "\\AskBarDis\\",
                                                            "\\AskSBar\\",
                                                            "\\cacaoweb\\",
                                                            "\\EoRezo\\",
                                                            "\\InstallPedia\\", 
                                                            "\\MyWebSearch\\", 
                                                            "\\RegistryBooster\\",
                                                            "\\SearchSettings\\",
                                                            "\\SweetIM\\",
                                                            "\\Tuto4pc\\",
                                                            "\\PCTuto\\",
                                                            @":\WINDOWS\system32\srvany.exe"

                                                        };

        public string[] suspicious = new string[] { 
                                                    "\\application Data\\", 
                                                    "\\temp\\", 
                                                    "\\tmp\\", 
                                                    "\\AppData\\", 
                                                    "\\programdata\\", 
                                                    "\\applic~1\\",
                                                    "\\desktop\\", 
                                                    "\\bureau\\"
                                                  };

        /// <summary>
        /// These entries are exact parent folders, not prefixes: isLaunchedFrom tests a file's
        /// containing folder for equality. Built once per instance from the machine-level windir
        /// value and the Personal folder cut at its last backslash. Example: a Personal folder of
        /// C:\Users\name\Documents gives C:\Users\name, so C:\Users\name\a.exe matches.
        /// C:\Users\name\Desktop\a.exe does not match through this list, though it hits "\desktop\"
        /// in suspicious instead.
        /// </summary>
        public string[] suspExactPath = new string[] {
                                                        Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine),
                                                        Environment.GetFolderPath(Environment.SpecialFolder.Personal).
                                                                                  Substring(0, Environment.GetFolderPath
                                                                                  (Environment.SpecialFolder.Personal).LastIndexOf("\\")),
                                                    };

        /// <summary>
        /// Colors a running process by the file of its main module, with one extra rule. The
        /// process executing this code is Green whenever its own path could be read, whatever the
        /// lists say.
        /// </summary>
        public Color GetColorByProcess(Process process){
            string fname = "";
            // Reading MainModule can throw, for example when the process has exited. A null
            // process also throws inside this try. Each case returns Gray before the Id check
            // below is reached.
            try{ 
                fname = SharpUtils.FileUtils.ExpandPath(process.MainModule.FileName); 
            }catch(Exception){ return Color.Gray; }
            
            // This check comes after the path read, so the current process is Green only if its
            // main module was readable. The match is by Id and overrides every list,
            // genericDetection included.
            if(process.Id == Process.GetCurrentProcess().Id){ return Color.Green; }

            // Reaching this point means the path was read and the process is not the current one;
            // the cascade is the same as in GetColorByProcessModule.
            if (IsPartOf(genericDetection, fname)) 
            { return Color.Red; }
            
            else if (IsPartOf(Avs, fname))
            { return Color.BlueViolet; }
            
            else if (IsPartOf(whiteList, fname))
            { return Color.Green; }
            
            else if (IsPartOf(suspicious, fname) || isLaunchedFrom(suspExactPath, fname))
            { return Color.SaddleBrown; }
            
            else{ return Color.Gray; }

        }

        /// <summary>
        /// Colors a path given as text rather than a live process or module. The path must not be
        /// null, because ToLower is called on it outside any try/catch. ExpandPath is not called
        /// here, though environment variables are still expanded later inside IsPartOf and
        /// isLaunchedFrom.
        /// </summary>
        public Color GetColorByPath(string path)
        {

            // Lowercases first so the replacement matches any casing of the alias. It rewrites
            // every "\systemroot\" to "\windows\", which lines up with the whiteList entries
            // written under the Windows folder.
            path = path.ToLower().Replace(@"\systemroot\", @"\windows\");
            // Most whiteList entries begin with ":\", leaving the drive letter off so they match
            // any drive. A rooted path with no drive letter would never contain that colon, so one
            // is prepended. Example: \SystemRoot\System32\drivers\tcpip.sys becomes
            // :\windows\system32\drivers\tcpip.sys, which contains the whiteList entry for
            // tcpip.sys and yields Green.
            if(path.StartsWith("\\")){
                // Only a leading backslash triggers this. A path with a drive letter, such as
                // c:\windows\a.exe, already contains ":\" and is left as is. A relative path such
                // as system32\a.exe gets no colon and can only hit entries that lack one.
                path = ":" + path;
            }

            // Same cascade as the other two methods. The bare file names at the end of whiteList,
            // such as "acpi.sys", match as substrings anywhere, so they also cover paths with no
            // folder part. Because of that, "sr.sys" is hit by any file name ending in those six
            // characters.
            if (IsPartOf(genericDetection, path)) 
            { return Color.Red; }
            
            else if (IsPartOf(Avs, path))
            { return Color.BlueViolet; }
            
            else if (IsPartOf(whiteList, path))
            { return Color.Green; }
            
            else if (IsPartOf(suspicious, path) || isLaunchedFrom(suspExactPath, path))
            { return Color.SaddleBrown; }
            
            else{ return Color.Gray; }

        }


        /// <summary>
        /// Returns true when any entry of group occurs inside line, ignoring case on both sides.
        /// Each entry is lowercased on every call, so the mixed-case list literals need no
        /// normalizing. An empty group gives false, and a null line throws from
        /// ExpandEnvironmentVariables.
        /// </summary>
        private bool IsPartOf(string[] group, string line){
            // The path is lowercased after expansion, so the text that a variable such as
            // "%SystemRoot%" expands to is lowercased too before the case-sensitive Contains below.
            line = Environment.ExpandEnvironmentVariables(line).ToLower();
            // Stops at the first matching entry, so the caller only learns that some entry
            // matched, not which one, and duplicate entries change nothing.
            foreach(string elem in group){
                if(line.Contains(elem.ToLower())){ return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the folder that directly holds the file named by line equals one entry
        /// of group, ignoring case. Example: c:\windows\notepad.exe gives c:\windows, which equals
        /// a windir of C:\Windows, so the result is true. c:\windows\system32\notepad.exe gives
        /// c:\windows\system32, so it is false. Files in subfolders of an entry never count.
        /// </summary>
        private bool isLaunchedFrom(string[] group, string line){
            // Lowercases before expanding, so text inserted by a variable can keep its own case at
            // this point; the ToLower below lowercases the result again before any comparison.
            line = Environment.ExpandEnvironmentVariables(line.ToLower());
            // The folder part ends at the last backslash. A line without one, such as a bare file
            // name, has no folder part and skips straight to false.
            int i = line.LastIndexOf("\\");
            if(i != -1){
                // Cuts off the file name and its separating backslash, leaving a folder that never
                // ends in a backslash.
                line = line.ToLower().Substring(0, i);
                foreach(string val in group){
                    // The test is exact equality, so entries added to suspExactPath need the form
                    // c:\folder, with no trailing backslash, to match files stored directly in
                    // that folder.
                    if(line.Equals(val.ToLower())){ return true; }
                }
            }
            // Reached both when the line has no backslash and when no entry equals its folder; the
            // caller cannot tell these apart.
            return false;
        }

        //All AVs 
        public string[] Avs = new string[]   {  
        "ad-aware",
        "\\AVG\\",
        "AVG ",
        "Grisoft",
        "AVG Technologies",
        "SUPERAntiSpyware",
        "McAfee",
        "Alwil",
        "Avast",
        "\\system32\\Drivers\\ASW",
        "Malwarebytes",
        "Avira",
        "Norton Internet Security",
        "Emsisoft",
        "a-squared",
        "Spybot",
        "INCAInternet",
        "BitDefender",
        "Microsoft Antimalware",
        "Kaspersky",
        "G Data",
        "ZoneAlarm",
        "ZoneLabs",
        "Zone Labs",
        "Norton AntiVirus",
        "Symantec",
        "Microsoft Security Essentials",
        "Panda Security",
        "PC Tools",
        "Trend micro",
        "ZoneAlarm",
        "Comodo",
        "F-Secure",
        "Panda",
        "Online armor",
        "NOD32",
        "Microsoft Security Essentials",
        "Windows Defender",
        "ESET Smart Security",
        "\\ESET\\"
        };


        //Whitelisted programs
        public string[] whiteList = new string[]{

        ":\\ProgramData\\Real",
        "\\Google\\Update\\GoogleUpdate.exe",
        "Application Data\\Google\\Chrome\\Application\\chrome.exe",
        "AppData\\Local\\Google\\Chrome\\Application\\chrome.exe",
        ":\\Program Files\\Common Files\\Java\\",
        ":\\Program Files\\Common Files\\Microsoft",
        ":\\Program Files\\Common Files\\VMWare",
        ":\\Program Files\\Acer",
        ":\\Program Files\\Adobe",
        ":\\Program Files\\ArcSoft",
        ":\\Program Files\\Ahead",
        ":\\Program Files\\Apple",
        ":\\Program Files\\ASUS",
        ":\\Program Files\\Canon",
        ":\\Program Files\\CCleaner",
        ":\\Program Files\\Creative",
        ":\\Program Files\\DAEMON Tools Lite",
        ":\\Program Files\\Dell",
        ":\\Program Files\\eMachines",
        ":\\Program Files\\EPSON",
        ":\\Program Files\\Google",
        ":\\Program Files\\Hewlett-Packard",
        ":\\Program Files\\HP",
        ":\\Program Files\\Intel",
        ":\\Program Files\\Internet Explorer",
        ":\\Program Files\\iTunes",
        ":\\Program Files\\Java",
        ":\\Program Files\\Lexmark",
        ":\\Program Files\\Logitech",
        ":\\Program Files\\Microsoft",
        ":\\Program Files\\Mozilla Firefox",
        ":\\Program Files\\Nero",
        ":\\Program Files\\NETGEAR",
        ":\\Program Files\\NVIDIA",
        ":\\Program Files\\OpenOffice.org",
        ":\\Program Files\\Opera",
        ":\\Program Files\\Oracle",
        ":\\Program Files\\Orange",
        ":\\Program Files\\Outlook Express",
        ":\\Program Files\\Packard Bell",
        ":\\Program Files\\Picasa",
        ":\\Program Files\\Roxio",
        ":\\Program Files\\Safari",
        ":\\Program Files\\Samsung",
        ":\\Program Files\\ScanSoft",
        ":\\Program Files\\Skype",
        ":\\Program Files\\Sony",
        ":\\Program Files\\SFR",
        ":\\Program Files\\Steam",
        ":\\Program Files\\Synaptics",
        ":\\Program Files\\Thomson",
        ":\\Program Files\\TOSHIBA",
        ":\\Program Files\\Ulead",
        ":\\Program Files\\VideoLAN",
        ":\\Program Files\\VMware",
        ":\\Program Files\\Wanadoo",
        ":\\Program Files\\WIDCOMM",
        ":\\Program Files\\Windows",
        ":\\Program Files\\WinRar",
        ":\\Program Files\\Yahoo",
        ":\\Windows\\ALCMTR.exe",
        ":\\Windows\\AsScrPro.exe",
        ":\\Windows\\assembly\\",
        ":\\WINDOWS\\ALCXMNTR.EXE",
        ":\\WINDOWS\\ATKKBService.exe",
        ":\\Windows\\ehome",
        ":\\Windows\\Explorer.exe",
        ":\\WINDOWS\\IME\\",
        ":\\Windows\\Installer",
        ":\\WINDOWS\\PCHealth",
        ":\\Windows\\regedit.exe",
        ":\\Windows\\RTHDCPL.exe",
        ":\\Windows\\Microsoft.NET",
        ":\\Windows\\RtHDVCpl.exe",
        ":\\Windows\\Network Diagnostic",
        ":\\Windows\\SkyTel.exe",
        ":\\Windows\\sm56hlpr.exe",
        ":\\Windows\\SOUNDMAN.EXE",
        ":\\windows\\system\\hpsysdrv.exe",
        ":\\Windows\\SysWow64\\Macromed\\Flash",
        ":\\WINDOWS\\Tasks\\AppleSoftwareUpdate.job",
        ":\\WINDOWS\\Tasks\\Google Software",
        ":\\WINDOWS\\Tasks\\GoogleUpdateTask",
        ":\\WINDOWS\\Tasks\\RealUpgrade",
        ":\\WINDOWS\\Tasks\\User_Feed_Synchronization-",
        ":\\Windows\\UpdReg.exe",
        ":\\Windows\\PLFSet",
        ":\\Windows\\vVX3000.exe",
        ":\\WINDOWS\\vVX1000.exe",
        ":\\WINDOWS\\V0220Mon.exe",
        ":\\WINDOWS\\wanmpsvc.exe",
        ":\\WINDOWS\\Installer",
        ":\\WINDOWS\\Samsung",
        ":\\WINDOWS\\twain_32",
        ":\\WINDOWS\\VM303_STI.EXE",
        ":\\WINDOWS\\WinSxS",
        ":\\WINDOWS\\system32\\Adobe\\Director\\np32dsw.dll",
        ":\\WINDOWS\\system32\\alg.exe",
        ":\\WINDOWS\\system32\\Ati2evxx.exe",
        ":\\Windows\\System32\\atieclxx.exe",
        ":\\Windows\\System32\\ati2sgag.exe",
        ":\\Windows\\System32\\atiesrxx.exe",
        ":\\Windows\\System32\\aelupsvc.dll",
        ":\\Windows\\System32\\appinfo.dll",
        ":\\Windows\\System32\\audiosrv.dll",
        ":\\Windows\\System32\\audiosrv.dll",
        ":\\Windows\\System32\\BFE.DLL",
        ":\\Windows\\System32\\browser.dll",
        ":\\Windows\\System32\\bcmwltry.exe",
        ":\\Windows\\System32\\bthserv.dll",
        ":\\WINDOWS\\system32\\browseui.dll",
        ":\\WINDOWS\\system32\\cidaemon.exe",
        ":\\WINDOWS\\system32\\CNAB4RPK.exe",
        ":\\WINDOWS\\system32\\cisvc.exe",
        ":\\WINDOWS\\system32\\CAP3RSK.EXE",
        ":\\Windows\\System32\\certprop.dll",
        ":\\Windows\\System32\\certprop.dll",
        ":\\Windows\\System32\\cryptsvc.dll",
        ":\\Windows\\System32\\conhost.exe",
        ":\\Windows\\system32\\conime.exe",
        ":\\Windows\\System32\\control.exe",
        ":\\Windows\\System32\\crypt32.dll",
        ":\\Windows\\System32\\cryptnet.dll",
        ":\\Windows\\System32\\credssp.dll",
        ":\\Windows\\System32\\cscdll.dll",
        ":\\Windows\\System32\\CTSVCCDA.EXE",
        ":\\WINDOWS\\system32\\csrss.exe",
        ":\\WINDOWS\\system32\\ctfmon.exe",
        ":\\WINDOWS\\System32\\dimsntfy.dll",
        ":\\Windows\\System32\\dllhost.exe",
        ":\\WINDOWS\\System32\\dmadmin.exe",
        ":\\Windows\\System32\\dfsr.exe",
        ":\\Windows\\System32\\dhcpcsvc.dll",
        ":\\Windows\\System32\\dnsrslvr.dll",
        ":\\Windows\\System32\\digest.dll",
        ":\\Windows\\System32\\dot3svc.dll",
        ":\\Windows\\System32\\dps.dll",
        ":\\WINDOWS\\system32\\Dwm.exe",
        ":\\WINDOWS\\system32\\dpvsetup.exe",
        ":\\Windows\\System32\\ezShellStart.exe",
        ":\\Windows\\System32\\eapsvc.dll",
        ":\\Windows\\System32\\emdmgmt.dll",
        ":\\Windows\\System32\\es.dll",
        ":\\Windows\\System32\\fr-FR\\user32.dll",
        ":\\Windows\\System32\\fdPHost.dll",
        ":\\Windows\\System32\\FDResPub.dll",
        ":\\Windows\\System32\\FntCache.dll",
        ":\\WINDOWS\\system32\\FsUsbExService.Exe",
        ":\\Windows\\System32\\gpsvc.dll",
        ":\\Windows\\System32\\hidserv.dll",
        ":\\WINDOWS\\system32\\HerculesWiFiService.exe",
        ":\\Windows\\system32\\hkcmd.exe",
        ":\\WINDOWS\\system32\\Hpservice.exe",
        ":\\WINDOWS\\system32\\HPZipm12.exe",
        ":\\WINDOWS\\system32\\ieframe.dll",
        ":\\WINDOWS\\system32\\IME\\",
        ":\\Windows\\System32\\IKEEXT.DLL",
        ":\\Windows\\System32\\IPBusEnum.dll",
        ":\\Windows\\System32\\iphlpsvc.dll",
        ":\\Windows\\System32\\ipnathlp.dll",
        ":\\Windows\\System32\\IPSECSVC.DLL",
        ":\\Windows\\System32\\iscsiexe.dll",
        ":\\WINDOWS\\system32\\igfxdev.dll",
        ":\\Windows\\system32\\igfxext.exe",
        ":\\Windows\\system32\\itss.dll",
        ":\\Windows\\system32\\iccvid.dll",
        ":\\Windows\\system32\\ir32_32.dll",
        ":\\Windows\\system32\\ir41_32.ax",
        ":\\Windows\\system32\\iertutil.dll",
        ":\\Windows\\system32\\inetcomm.dll",
        ":\\Windows\\system32\\igfxpers.exe",
        ":\\Windows\\system32\\igfxsrvc.exe",
        ":\\WINDOWS\\system32\\igfxtray.exe",
        ":\\WINDOWS\\system32\\jusched.exe",
        ":\\WINDOWS\\system32\\jsproxy.dll",
        ":\\Windows\\System32\\KMSVC.DLL",
        ":\\Windows\\System32\\lltdsvc.dll",
        ":\\Windows\\System32\\lmhsvc.dll",
        ":\\Windows\\System32\\Locator.exe",
        ":\\Windows\\System32\\lsm.exe",
        ":\\Windows\\System32\\lktsrv.exe",
        ":\\WINDOWS\\system32\\lsass.exe",
        ":\\Windows\\System32\\lxdxcoms.exe",
        ":\\WINDOWS\\system32\\lxeacoms.exe",
        ":\\WINDOWS\\system32\\LVCOMSX.EXE",
        ":\\windows\\system32\\Macromed\\Flash",
        ":\\Windows\\System32\\mctadmin.exe",
        ":\\Windows\\System32\\mobsync.exe",
        ":\\Windows\\System32\\mscoree.dll",
        ":\\Windows\\System32\\msiexec.exe",
        ":\\Windows\\System32\\mshtml.dll",
        ":\\Windows\\System32\\msvidctl.dll",
        ":\\WINDOWS\\system32\\mswsock.dll",
        ":\\Windows\\System32\\mmcss.dll",
        ":\\Windows\\System32\\msapsspc.dll",
        ":\\Windows\\System32\\mprdim.dll",
        ":\\Windows\\System32\\MPSSVC.dll",
        ":\\Windows\\System32\\msdtc.exe",
        ":\\Windows\\System32\\msdtckrm.dll",
        ":\\Windows\\System32\\netman.dll",
        ":\\Windows\\System32\\netprofm.dll",
        ":\\Windows\\System32\\nlasvc.dll",
        ":\\Windows\\System32\\nsisvc.dll",
        ":\\WINDOWS\\system32\\napinsp.dll",
        ":\\Windows\\System32\\NeroCheck.exe",
        ":\\Windows\\System32\\NLAapi.dll",
        ":\\WINDOWS\\system32\\NvCpl.dll",
        ":\\WINDOWS\\system32\\netfxperf.dll",
        ":\\WINDOWS\\system32\\nvHotkey.dll",
        ":\\Windows\\System32\\nvlsp.dll",
        ":\\WINDOWS\\system32\\NvMcTray.dll",
        ":\\WINDOWS\\system32\\nvsvc.dll",
        ":\\WINDOWS\\system32\\NPF.sys",
        ":\\WINDOWS\\system32\\nvsvc32.exe",
        ":\\Windows\\system32\\nvvsvc.exe",
        ":\\WINDOWS\\system32\\nwiz.exe",
        ":\\WINDOWS\\system32\\o2flash.exe",
        ":\\WINDOWS\\system32\\oleacc.dll",
        ":\\WINDOWS\\system32\\oakley.dll",
        ":\\windows\\system32\\PnkBstr",
        ":\\windows\\system32\\ping.exe",
        ":\\WINDOWS\\system32\\pnrpnsp.dll",
        ":\\Windows\\system32\\pr2ah4n",
        ":\\WINDOWS\\system32\\PrintDisp.exe",
        ":\\Windows\\System32\\p2psvc.dll",
        ":\\Windows\\System32\\p2psvc.dll",
        ":\\Windows\\System32\\p2psvc.dll",
        ":\\Windows\\System32\\p2psvc.dll",
        ":\\Windows\\System32\\pcasvc.dll",
        ":\\Windows\\System32\\pla.dll",
        ":\\Windows\\System32\\profsvc.dll",
        ":\\Windows\\System32\\QAGENTRT.DLL",
        ":\\Windows\\System32\\qmgr.dll",
        ":\\Windows\\System32\\qwave.dll",
        ":\\WINDOWS\\system32\\quartz.dll",
        ":\\WINDOWS\\system32\\rcimlby.exe",
        ":\\Windows\\System32\\rasauto.dll",
        ":\\Windows\\System32\\rasmans.dll",
        ":\\Windows\\System32\\regsvc.dll",
        ":\\Windows\\System32\\rpcss.dll",
        ":\\Windows\\System32\\rpcss.dll",
        ":\\Windows\\System32\\SCardSvr.dll",
        ":\\Windows\\System32\\SatSrv.exe",
        ":\\Windows\\System32\\schedsvc.dll",
        ":\\Windows\\System32\\sessmgr.exe",
        ":\\Windows\\System32\\sdrsvc.dll",
        ":\\Windows\\System32\\SearchIndexer.exe",
        ":\\Windows\\System32\\seclogon.dll",
        ":\\Windows\\System32\\Sens.dll",
        ":\\Windows\\System32\\schannel.dll",
        ":\\Windows\\System32\\SessEnv.dll",
        ":\\Windows\\System32\\shsvcs.dll",
        ":\\Windows\\System32\\shsvcs.dll",
        ":\\Windows\\System32\\sl_anet.acm",
        ":\\Windows\\System32\\SLUINotify.dll",
        ":\\Windows\\System32\\snmptrap.exe",
        ":\\Windows\\System32\\srvsvc.dll",
        ":\\Windows\\System32\\ssdpsrv.dll",
        ":\\Windows\\System32\\sstpsvc.dll",
        ":\\Windows\\System32\\swprv.dll",
        ":\\Windows\\System32\\sysmain.dll",
        ":\\Windows\\System32\\sclgntfy.dll",
        ":\\WINDOWS\\system32\\SearchFilterHost.exe",
        ":\\WINDOWS\\system32\\SearchProtocolHost.exe",
        ":\\WINDOWS\\system32\\services.exe",
        ":\\WINDOWS\\system32\\SHELL32.dll",
        ":\\WINDOWS\\system32\\SLsvc.exe",
        ":\\WINDOWS\\system32\\SCardSvr.exe",
        ":\\Windows\\System32\\smss.exe",
        ":\\WINDOWS\\system32\\snmp.exe",
        ":\\WINDOWS\\system32\\shdocvw.dll",
        ":\\Windows\\system32\\spool\\DRIVERS\\W32X86",
        ":\\WINDOWS\\system32\\spoolsv.exe",
        ":\\WINDOWS\\system32\\sppcomapi.dll",
        ":\\WINDOWS\\system32\\stobject.dll",
        ":\\WINDOWS\\system32\\svchost.exe",
        ":\\WINDOWS\\system32\\taskeng.exe",
        ":\\Windows\\System32\\taskhost.exe",
        ":\\WINDOWS\\system32\\tcpsvcs.exe",
        ":\\Windows\\System32\\TabSvc.dll",
        ":\\Windows\\System32\\tapisrv.dll",
        ":\\Windows\\System32\\tbssvc.dll",
        ":\\Windows\\System32\\tssoft32.acm",
        ":\\Windows\\System32\\termsrv.dll",
        ":\\Windows\\System32\\trkwks.dll",
        ":\\Windows\\System32\\UI0Detect.exe",
        ":\\Windows\\System32\\umpnpmgr.dll",
        ":\\Windows\\System32\\upnphost.dll",
        ":\\Windows\\System32\\uxsms.dll",
        ":\\WINDOWS\\system32\\userinit.exe",
        ":\\WINDOWS\\system32\\UTSCSI.EXE",
        ":\\WINDOWS\\system32\\urlmon.dll",
        ":\\Windows\\System32\\vmnat.exe",
        ":\\Windows\\System32\\vmnetdhcp.exe",
        ":\\WINDOWS\\system32\\vssvc.exe",
        ":\\Windows\\System32\\vds.exe",
        ":\\Windows\\System32\\w32time.dll",
        ":\\Windows\\System32\\wbem\\WMIsvc.dll",
        ":\\Windows\\System32\\wcncsvc.dll",
        ":\\Windows\\System32\\WcsPlugInService.dll",
        ":\\Windows\\System32\\wdi.dll",
        ":\\Windows\\System32\\wdi.dll",
        ":\\Windows\\System32\\WebClnt.dll",
        ":\\Windows\\System32\\wecsvc.dll",
        ":\\Windows\\System32\\wercplsupport.dll",
        ":\\Windows\\System32\\wersvc.dll",
        ":\\Windows\\System32\\wevtsvc.dll",
        ":\\Windows\\System32\\wiaservc.dll",
        ":\\Windows\\System32\\winhttp.dll",
        ":\\Windows\\System32\\wkssvc.dll",
        ":\\Windows\\System32\\wlansvc.dll",
        ":\\Windows\\System32\\wpcsvc.dll",
        ":\\Windows\\System32\\wpdbusenum.dll",
        ":\\Windows\\System32\\wscsvc.dll",
        ":\\Windows\\System32\\WsmSvc.dll",
        ":\\Windows\\System32\\wuaueng.dll",
        ":\\Windows\\System32\\WUDFSvc.dll",
        ":\\WINDOWS\\system32\\wbem\\unsecapp.exe",
        ":\\WINDOWS\\system32\\wbem\\wmiapsrv.exe",
        ":\\WINDOWS\\system32\\wbem\\wmiprvse.exe",
        ":\\WINDOWS\\system32\\webcheck.dll",
        ":\\Windows\\System32\\wininet.dll",
        ":\\Windows\\System32\\wiascr.dll",
        ":\\Windows\\System32\\Wininit.exe",
        ":\\Windows\\System32\\wdfmgr.exe",
        ":\\Windows\\System32\\Winlogon.exe",
        ":\\WINDOWS\\system32\\winrnr.dll",
        ":\\WINDOWS\\system32\\wintrust.dll",
        ":\\WINDOWS\\system32\\WISPTIS.exe",
        ":\\Windows\\System32\\wlnotify.dll",
        ":\\WINDOWS\\system32\\WLTRAY.exe",
        ":\\WINDOWS\\system32\\WLTRYSVC.EXE",
        ":\\Windows\\System32\\wscntfy.exe",
        ":\\Windows\\System32\\WMVCore.dll",
        ":\\WINDOWS\\system32\\WScript.exe",
        ":\\WINDOWS\\system32\\wshbth.dll",
        ":\\WINDOWS\\system32\\WTablet",
        ":\\WINDOWS\\system32\\WTMKM.exe",
        ":\\Windows\\system32\\wuauclt.exe",
        ":\\WINDOWS\\system32\\SystemPropertiesPerformance.exe",
        ":\\WINDOWS\\SysWow64\\rundll32.exe",
        ":\\WINDOWS\\SysWow64\\ezSharedSvcHost.exe",
        ":\\WINDOWS\\system32\\atmfd.dll",
        ":\\WINDOWS\\system32\\bootvid.dll",
        ":\\WINDOWS\\system32\\country.sys",
        ":\\WINDOWS\\system32\\drivers\\ac97intc.sys",
        ":\\WINDOWS\\system32\\drivers\\adp94xx.sys",
        ":\\WINDOWS\\system32\\drivers\\adpahci.sys",
        ":\\WINDOWS\\system32\\drivers\\adpu320.sys",
        ":\\WINDOWS\\system32\\drivers\\afd.sys",
        ":\\WINDOWS\\system32\\drivers\\agrsm64.sys",
        ":\\WINDOWS\\system32\\drivers\\aliide.sys",
        ":\\WINDOWS\\system32\\drivers\\Ambfilt.sys",
        ":\\WINDOWS\\system32\\drivers\\AMDAGP.SYS",
        ":\\Windows\\System32\\drivers\\AmdPPM.sys",
        ":\\WINDOWS\\system32\\drivers\\amdsata.sys",
        ":\\WINDOWS\\system32\\drivers\\amdsbs.sys",
        ":\\WINDOWS\\system32\\drivers\\amdxata.sys",
        ":\\WINDOWS\\system32\\drivers\\asc.sys",
        ":\\WINDOWS\\system32\\drivers\\asc3550.sys",
        ":\\Windows\\System32\\drivers\\atapi.sys",
        ":\\Windows\\System32\\DRIVERS\\ati2sgag.exe",
        ":\\Windows\\System32\\DRIVERS\\atikmdag.sys",
        ":\\WINDOWS\\system32\\drivers\\audstub.sys",
        ":\\Windows\\System32\\DRIVERS\\avgldx86.sys",
        ":\\Windows\\System32\\DRIVERS\\avgmfx86.sys",
        ":\\Windows\\System32\\DRIVERS\\avgtdix.sys",
        ":\\WINDOWS\\system32\\drivers\\battc.sys",
        ":\\WINDOWS\\system32\\drivers\\BCMWL5.SYS",
        ":\\WINDOWS\\system32\\drivers\\BCMWLNPF.SYS",
        ":\\Windows\\System32\\DRIVERS\\beep.sys",
        ":\\Windows\\System32\\DRIVERS\\blbdrive.sys",
        ":\\Windows\\System32\\DRIVERS\\cdfs.sys",
        ":\\Windows\\System32\\DRIVERS\\cdrom.sys",
        ":\\WINDOWS\\system32\\drivers\\cinemst2.sys",
        ":\\WINDOWS\\system32\\drivers\\classPNP.sys",
        ":\\WINDOWS\\system32\\drivers\\cmbatt.sys",
        ":\\WINDOWS\\system32\\drivers\\cmdide.sys",
        ":\\WINDOWS\\system32\\drivers\\cpqdap01.sys",
        ":\\Windows\\System32\\drivers\\csc.sys",
        ":\\WINDOWS\\system32\\drivers\\CtAudDrv.sys",
        ":\\WINDOWS\\system32\\drivers\\CtClsFlt.sys",
        ":\\WINDOWS\\system32\\drivers\\dac2w2k.sys",
        ":\\Windows\\System32\\Drivers\\dfsc.sys",
        ":\\Windows\\System32\\drivers\\discache.sys",
        ":\\Windows\\System32\\Drivers\\dmboot.sys",
        ":\\Windows\\System32\\Drivers\\dmio.sys",
        ":\\Windows\\System32\\Drivers\\dmload.sys",
        ":\\WINDOWS\\system32\\drivers\\drmk.sys",
        ":\\WINDOWS\\system32\\drivers\\dump_atapi.sys",
        ":\\WINDOWS\\system32\\drivers\\dump_wmilib.sys",
        ":\\WINDOWS\\system32\\drivers\\dxapi.sys",
        ":\\WINDOWS\\system32\\drivers\\dxg.sys",
        ":\\WINDOWS\\system32\\drivers\\dxgthk.sys",
        ":\\WINDOWS\\system32\\drivers\\EMSC.sys",
        ":\\Windows\\System32\\drivers\\FASTFAT.sys",
        ":\\Windows\\System32\\drivers\\FIPS.sys",
        ":\\WINDOWS\\system32\\drivers\\fs_rec.sys",
        ":\\WINDOWS\\system32\\drivers\\hdaudbus.sys",
        ":\\WINDOWS\\system32\\drivers\\http.sys",
        ":\\Windows\\System32\\DRIVERS\\i8042prt.sys",
        ":\\WINDOWS\\system32\\drivers\\iaStor.sys",
        ":\\Windows\\System32\\DRIVERS\\igdpmd64.sys",
        ":\\WINDOWS\\system32\\drivers\\igxpmp32.sys",
        ":\\Windows\\System32\\DRIVERS\\imapi.sys",
        ":\\Windows\\System32\\DRIVERS\\InCDPass.sys",
        ":\\Windows\\System32\\DRIVERS\\InCDRm.sys",
        ":\\Windows\\System32\\DRIVERS\\intelppm.sys",
        ":\\Windows\\System32\\DRIVERS\\ip6fw.sys",
        ":\\Windows\\System32\\DRIVERS\\ipnat.sys",
        ":\\Windows\\System32\\DRIVERS\\ipsec.sys",
        ":\\WINDOWS\\system32\\DRIVERS\\jswpslwf.sys",
        ":\\Windows\\System32\\DRIVERS\\kbdclass.sys",
        ":\\Windows\\System32\\DRIVERS\\kbdhid.sys",
        ":\\WINDOWS\\system32\\drivers\\kmixer.sys",
        ":\\WINDOWS\\system32\\drivers\\ks.sys",
        ":\\Windows\\System32\\DRIVERS\\LMIRfsDriver.sys",
        ":\\WINDOWS\\system32\\drivers\\massfilter.sys",
        ":\\WINDOWS\\system32\\drivers\\mnmdd.sys",
        ":\\WINDOWS\\system32\\drivers\\Monfilt.sys",
        ":\\Windows\\System32\\DRIVERS\\mouclass.sys",
        ":\\WINDOWS\\system32\\drivers\\mraid35x.sys",
        ":\\Windows\\System32\\DRIVERS\\mrxsmb.sys",
        ":\\WINDOWS\\system32\\drivers\\msfs.sys",
        ":\\WINDOWS\\system32\\drivers\\msgpc.sys",
        ":\\windows\\system32\\drivers\\mssmbios.sys",
        ":\\WINDOWS\\system32\\drivers\\ndistapi.sys",
        ":\\WINDOWS\\system32\\drivers\\ndiswan.sys",
        ":\\WINDOWS\\system32\\drivers\\ndproxy.sys",
        ":\\Windows\\System32\\DRIVERS\\netbios.sys",
        ":\\Windows\\System32\\DRIVERS\\netbt.sys",
        ":\\WINDOWS\\system32\\drivers\\nikedrv.sys",
        ":\\Windows\\System32\\DRIVERS\\Npfs.sys",
        ":\\Windows\\System32\\drivers\\nsiproxy.sys",
        ":\\Windows\\System32\\drivers\\ntfs.sys",
        ":\\WINDOWS\\system32\\drivers\\null.sys",
        ":\\WINDOWS\\system32\\drivers\\OAO17Afx.sys",
        ":\\Windows\\System32\\DRIVERS\\pacer.sys",
        ":\\WINDOWS\\system32\\drivers\\Parport.sys",
        ":\\WINDOWS\\system32\\drivers\\parvdm.sys",
        ":\\WINDOWS\\system32\\drivers\\PCASp50.sys",
        ":\\WINDOWS\\system32\\drivers\\pciidex.sys",
        ":\\WINDOWS\\system32\\drivers\\pcntpci5.sys",
        ":\\WINDOWS\\system32\\drivers\\portcls.sys",
        ":\\Windows\\System32\\DRIVERS\\processr.sys",
        ":\\WINDOWS\\system32\\drivers\\psched.sys",
        ":\\WINDOWS\\system32\\drivers\\ptilink.sys",
        ":\\WINDOWS\\system32\\drivers\\ql1080.sys",
        ":\\WINDOWS\\system32\\drivers\\ql12160.sys",
        ":\\WINDOWS\\system32\\drivers\\ql1280.sys",
        ":\\Windows\\System32\\DRIVERS\\rasacd.sys",
        ":\\Windows\\System32\\DRIVERS\\Rasl2tp.sys",
        ":\\WINDOWS\\system32\\drivers\\raspppoe.sys",
        ":\\WINDOWS\\system32\\drivers\\raspptp.sys",
        ":\\WINDOWS\\system32\\drivers\\raspti.sys",
        ":\\Windows\\System32\\DRIVERS\\rdbss.sys",
        ":\\WINDOWS\\system32\\drivers\\rdpcdd.sys",
        ":\\Windows\\System32\\DRIVERS\\RDPCDD.sys",
        ":\\Windows\\System32\\DRIVERS\\rdpdr.sys",
        ":\\Windows\\System32\\drivers\\rdpencdd.sys",
        ":\\Windows\\System32\\drivers\\rdprefmp.sys",
        ":\\Windows\\System32\\DRIVERS\\rdpwd.sys",
        ":\\Windows\\System32\\DRIVERS\\redbook.sys",
        ":\\WINDOWS\\system32\\drivers\\rio8drv.sys",
        ":\\WINDOWS\\system32\\drivers\\riodrv.sys",
        ":\\WINDOWS\\system32\\drivers\\Rtenicxp.sys",
        ":\\WINDOWS\\system32\\drivers\\RtkHDAud.sys",
        ":\\WINDOWS\\system32\\drivers\\RtsUStor.sys",
        ":\\windows\\system32\\Drivers\\SABI.sys",
        ":\\WINDOWS\\system32\\drivers\\secdrv.sys",
        ":\\Windows\\System32\\DRIVERS\\serial.sys",
        ":\\Windows\\System32\\DRIVERS\\sermouse.sys",
        ":\\WINDOWS\\system32\\drivers\\SISAGP.SYS",
        ":\\Windows\\System32\\DRIVERS\\smb.sys",
        ":\\WINDOWS\\system32\\drivers\\sparrow.sys",
        ":\\Windows\\System32\\DRIVERS\\sptd.sys",
        ":\\Windows\\System32\\DRIVERS\\sr.sys",
        ":\\WINDOWS\\system32\\drivers\\srv.sys",
        ":\\WINDOWS\\system32\\drivers\\swenum.sys",
        ":\\WINDOWS\\system32\\drivers\\sym_hi.sys",
        ":\\WINDOWS\\system32\\drivers\\sym_u3.sys",
        ":\\WINDOWS\\system32\\drivers\\symc810.sys",
        ":\\WINDOWS\\system32\\drivers\\symc8xx.sys",
        ":\\WINDOWS\\system32\\drivers\\SynTP.sys",
        ":\\WINDOWS\\system32\\drivers\\sysaudio.sys",
        ":\\Windows\\System32\\DRIVERS\\tcpip.sys",
        ":\\WINDOWS\\system32\\drivers\\tdi.sys",
        ":\\Windows\\System32\\DRIVERS\\tdpipe.sys",
        ":\\Windows\\System32\\DRIVERS\\tdtcp.sys",
        ":\\Windows\\System32\\DRIVERS\\tdx.sys",
        ":\\Windows\\System32\\DRIVERS\\termdd.sys",
        ":\\WINDOWS\\system32\\drivers\\ultra.sys",
        ":\\WINDOWS\\system32\\drivers\\update.sys",
        ":\\WINDOWS\\system32\\drivers\\usbd.sys",
        ":\\WINDOWS\\system32\\drivers\\usbhub.sys",
        ":\\WINDOWS\\system32\\drivers\\usbohci.sys",
        ":\\WINDOWS\\system32\\drivers\\usbport.sys",
        ":\\WINDOWS\\system32\\drivers\\vboxmouse.sys",
        ":\\WINDOWS\\system32\\drivers\\vboxsf.sys",
        ":\\WINDOWS\\system32\\drivers\\vboxvideo.sys",
        ":\\WINDOWS\\system32\\drivers\\vdmindvd.sys",
        ":\\WINDOWS\\system32\\drivers\\vga.sys",
        ":\\WINDOWS\\system32\\drivers\\videoprt.sys",
        ":\\Windows\\System32\\DRIVERS\\volmgr.sys",
        ":\\Windows\\System32\\DRIVERS\\volmgrx.sys",
        ":\\Windows\\System32\\DRIVERS\\VOLSNAP.sys",
        ":\\Windows\\System32\\DRIVERS\\vwififlt.sys",
        ":\\Windows\\System32\\DRIVERS\\wanarp.sys",
        ":\\WINDOWS\\system32\\drivers\\wdmaud.sys",
        ":\\Windows\\System32\\DRIVERS\\wfplwf.sys",
        ":\\Windows\\System32\\DRIVERS\\wmiacpi.sys",
        ":\\WINDOWS\\system32\\drivers\\wmilib.sys",
        ":\\WINDOWS\\system32\\drivers\\ZTEusbmdm6k.sys",
        ":\\WINDOWS\\system32\\drivers\\ZTEusbnet.sys",
        ":\\WINDOWS\\system32\\drivers\\ZTEusbnmea.sys",
        ":\\WINDOWS\\system32\\drivers\\ZTEusbser6k.sys",
        ":\\WINDOWS\\system32\\hal.dll",
        ":\\WINDOWS\\system32\\kdcom.dll",
        ":\\WINDOWS\\system32\\ntoskrnl.exe",
        ":\\WINDOWS\\system32\\ntkrnlpa.exe",
        ":\\WINDOWS\\system32\\vboxdisp.dll",
        ":\\WINDOWS\\system32\\watchdog.sys",
        ":\\WINDOWS\\system32\\win32k.sys",
        ":\\WINDOWS\\system32\\serial.sys",
        ":\\WINDOWS\\system32\\usbehci.sys",
        ":\\WINDOWS\\system32\\usbstor.sys",
        ":\\WINDOWS\\system32\\hidusb.sys",
        ":\\WINDOWS\\system32\\kbdhid.sys",
        ":\\WINDOWS\\system32\\mouhid.sys",
        ":\\WINDOWS\\system32\\hdaudbus.sys",
        ":\\WINDOWS\\system32\\scsiport.sys",
        ":\\WINDOWS\\system32\\ansi.sys",
        ":\\WINDOWS\\system32\\ntdll.dll",
        ":\\WINDOWS\\system32\\kernel32.dll",
        ":\\WINDOWS\\system32\\advapi32.dll",
        ":\\WINDOWS\\system32\\cyptdll.dll",
        ":\\WINDOWS\\system32\\NetWare\\",
        "acpi.sys",
        "splp.sys",
        "sr.sys",
        "nicm.sys",
        "pciide.sys",
        "nwfilter.sys",
        "pcmcia.sys",
        "acpiec.sys",
        "pci.sys",
        "isapnp.sys",
        "compbatt.sys",
        "intelide.sys",
        "mountmgr.sys",
        "ftdisk.sys",
        "dmload.sys",
        "dmio.sys",
        "partmgr.sys",
        "volsnap.sys",
        "atapi.sys",
        "disk.sys" ,
        "fltmgr.sys" ,
        "ksecdd.sys" ,
        "vboxguest.sys" ,
        "ntfs.sys" ,
        "ndis.sys" ,
        "mup.sys" 
        };

    }
}
