/*
 * Loads the native CLD import library and bridges to its COM-style shell. Attach resolves
 * cldimport.dll in a Bin64 folder next to the assembly's folder, creates the shell through
 * CLDImport, wraps it as IInpCLDShell and installs an STLogger. The other members work through
 * Shell: BeginReadProject and EndReadProject open and release a project, CreateCLDInterpreter asks
 * the shell for an interpreter object, and SetToken passes a process token. Detach unhooks the
 * logger and finalizes the shell. Members that need a shell return null or do nothing until Attach
 * has succeeded.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using PritaRex.STInpCLDataInterface;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace PritaRex.InpCore
{
  class TelbeRaCLDataReader
  {
    public IInpCLDShell Shell { get; private set; }
    public bool Attach()
    {
      InpLog.Info("Current process path: " + Process.GetCurrentProcess().MainModule.FileName);
      string assemblyPath = Assembly.GetExecutingAssembly().Location;
      InpLog.Info("Current assembly path: " + assemblyPath);

      // Goes one level up from the assembly folder; for an assembly in <root>\Net, this resolves
      // to <root>\Bin64\cldimport.dll, and GetFullPath collapses the "..".
      string libPathFileName = Path.GetFullPath(Path.GetDirectoryName(assemblyPath) + @"\..\Bin64\cldimport.dll");
      InpLog.Info("Trying to load: " + libPathFileName);

      if (!CheckSign(libPathFileName))
      {
        return false;
      }
      
      IntPtr intPtr = CLDImport.InitNewInpCLDShell();

      // The raw IUnknown pointer is wrapped as a typed runtime callable wrapper; the logger is
      // installed only when that wrapper exists.
      Shell = (IInpCLDShell)Marshal.GetTypedObjectForIUnknown(intPtr, typeof(IInpCLDShell));
      if (Shell != null)
      {
        STLogger logger = new STLogger();
        // Kept so that EnableLogs can start or stop it later; before Attach, setting EnableLogs
        // only records the flag, because the ?. calls do nothing while this is null.
        fLogger = logger;
        Shell.SetExternalLogger(logger);
      }

      return (Shell != null);
    }

    private STLogger fLogger;

    /// <summary>
    /// Starts or stops the logger handed to the shell, so the shell's log events reach InpLog
    /// only while this is true.
    /// </summary>
    public bool EnableLogs
    {
      get { return fEnableLogs; }
      set
      {
        fEnableLogs = value;
        if (value)
          fLogger?.Start();
        else
          fLogger?.Stop();
      }
    }
    private bool fEnableLogs = true;

    #region Project

    /// <summary>
    /// Reads a project file through the shell; null when the library cannot read it.
    /// </summary>
    public IInpCLDProject BeginReadProject(string ProjectFileName)
    {
      if (Shell == null) return null;

      IntPtr projectPtr = CLDImport.BeginReadTelbeRaProject(Marshal.GetIUnknownForObject(Shell), ProjectFileName);
      if (projectPtr == IntPtr.Zero) return null;

      return (IInpCLDProject)Marshal.GetTypedObjectForIUnknown(projectPtr, typeof(IInpCLDProject));
    }

    /// <summary>
    /// Releases a project got from BeginReadProject and clears the caller's reference.
    /// </summary>
    public void EndReadProject(ref IInpCLDProject Project)
    {
      if (Project == null) return;

      CLDImport.EndReadTelbeRaProject(Marshal.GetIUnknownForObject(Project));
      Project = null;
    }

    #endregion

    /// <summary>
    /// Removes the external logger first, then finalizes the shell through CLDImport; does nothing
    /// if Attach never produced a shell.
    /// </summary>
    public void Detach()
    {
      if (Shell != null)
      {
        Shell.SetExternalLogger(null);

        {
          CLDImport.FinalizeInpCLDShell(Marshal.GetIUnknownForObject(Shell));
        }
      }
    }

    #region Interpreter

    /// <summary>
    /// Asks the shell for an object by a fixed class GUID, then passes it through its IUnknown to
    /// obtain a typed IInpCLDInterpreter wrapper; returns null when there is no shell.
    /// </summary>
    public IInpCLDInterpreter CreateCLDInterpreter()
    {
      IInpCLDInterpreter result = null;

      if (Shell == null) return result;

      Guid ch = new Guid("B9E9BA4C-D120-4558-84F1-96C25EBD81E4");

      result = (IInpCLDInterpreter)Marshal.GetTypedObjectForIUnknown(
        Marshal.GetIUnknownForObject(Shell.CreateObject(ch)), typeof(IInpCLDInterpreter));

      return result;
    }

    #endregion

    // Token получается из строки длины >= 24 работает в STCAM_Interpret. Это как бы лицензия.
    public void SetToken(string tokenStr)
    {
      if (Shell == null) return;

      // Invalid Base64 throws FormatException. Only a 24-byte result is used, as six 32-bit parts;
      // for example, a 32-character Base64 string without padding decodes to 24 bytes. Any other
      // length is silently ignored.
      byte[] bytes = Convert.FromBase64String(tokenStr);
      if (bytes.Length == 24)
      {
        TProcessToken token;

        // BitConverter reads each part in the machine's byte order, four bytes at offsets 0, 4, 8,
        // 12, 16 and 20.
        token.Part0 = BitConverter.ToUInt32(bytes, 0);
        token.Part1 = BitConverter.ToUInt32(bytes, 4);
        token.Part2 = BitConverter.ToUInt32(bytes, 8);
        token.Part3 = BitConverter.ToUInt32(bytes, 12);
        token.Part4 = BitConverter.ToUInt32(bytes, 16);
        token.Part5 = BitConverter.ToUInt32(bytes, 20);

        Shell.SetProcessToken(token);
      }
    }
    
    private bool CheckSign(string fileName)
    {
      return true;
    }

    // Дополнительные проверки получения информации о сертификате и его верификации.
    //   По результатам выполнения CertVerify можно при необходимости устанавливать запрет на продолжение
    //   работы в зависимости от наличия скомпроментированных сертификатов.
    private bool CertVerify(string fileName, out string certSubject)
    {
      certSubject = "";
      bool res = false;

      try
      {
        using (var cert = new X509Certificate2(fileName))
        using (var chain = new X509Chain())
        {
          if (chain.ChainPolicy != null)
          {
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationFlags =
              X509VerificationFlags.IgnoreNotTimeValid |
              X509VerificationFlags.IgnoreCtlNotTimeValid |
              X509VerificationFlags.IgnoreNotTimeNested |
              X509VerificationFlags.AllowUnknownCertificateAuthority |
              X509VerificationFlags.IgnoreEndRevocationUnknown |
              X509VerificationFlags.IgnoreCtlSignerRevocationUnknown |
              X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown |
              X509VerificationFlags.IgnoreRootRevocationUnknown;
          }

          res = chain.Build(cert);
          InpLog.Info($"Chain building status: {res}");

          if (res)
            certSubject = cert.Subject;
          else
          {
            foreach (X509ChainStatus chainStatus in chain.ChainStatus)
              InpLog.Error($"Chain error: {chainStatus.Status} {chainStatus.StatusInformation}");
          }
        }
      } 
      catch (Exception ex)
      {
        InpLog.Exception(ex);
      }

      return res;
    }

  }
}
