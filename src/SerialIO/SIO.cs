/*
 * Wraps one byte source, a serial port at 4800 baud or a file, behind Open, Read and Close, with
 * the choice fixed by the Source given to the constructor. The port object is built in the
 * constructor but opened only by Open; the file stream is created in Open. Close runs from both
 * Dispose and the finalizer, and its helpers swallow exceptions.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace SerialIO {
  public class SIO : IDisposable {
    public enum Source { COM, FILE };
    string m_PortName;
    string m_FileName;
    Source m_Source;
    SerialPort m_Port = null;
    FileStream m_FileStream = null;

    public SIO(string aPortName, string aFileName, Source aSource) {
      m_PortName = aPortName;
      m_FileName = aFileName;
      m_Source = aSource;
      switch(m_Source) {
        case Source.COM:
          m_Port = new SerialPort(m_PortName, 4800);
          break;
      }
    }

    bool OpenCOM() {
      try {
        // Gives a read three seconds to receive data before SerialPort.Read throws a
        // TimeoutException to the caller.
        m_Port.ReadTimeout = 3000;
        m_Port.Open();
        return true;
      } catch { }
      return false;
    }

    void CloseCOM() {
      try {
        m_Port.Close();
      } catch { }
    }

    bool OpenFile() {
      try {
        // FileShare.ReadWrite lets other processes keep the file open for writing while it is
        // read.
        m_FileStream = new FileStream(m_FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        return true;
      } catch { }
      return false;
    }

    void CloseFile() {
      try {
        m_FileStream.Close();
        m_FileStream = null;
      } catch { }
    }

    public bool Open() {
      switch(m_Source) {
        case Source.COM:
          return OpenCOM();
        case Source.FILE:
          return OpenFile();
      }
      return false;
    }

    public int Read(byte[] aBuf, int aOffset, int aCount) {
      switch(m_Source) {
        case Source.COM:
          return m_Port.Read(aBuf, 0, aCount);
        case Source.FILE:
          return m_FileStream.Read(aBuf, 0, aCount);
      }
      return 0;
    }

    public void Close() {
      switch(m_Source) {
        case Source.COM:
          CloseCOM();
          break;
        case Source.FILE:
          CloseFile();
          break;
      }
    }

    ~SIO() {
      Close();
    }

    #region IDisposable Members
    public void Dispose() {
      Close();
    }

    #endregion
  }
}
