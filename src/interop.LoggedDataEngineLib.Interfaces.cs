/*
 * Declares the managed side of a COM type library for the logging engine: two creatable classes
 * and the interfaces through which .NET code reaches them. ILogDataEngine carries the control
 * path, which covers configuration, logging start and stop, port connection, file playback and
 * conversion. The IGet* interfaces return data as doubles, out parameters and System.Array values.
 * Each method is extern with no managed body, so the runtime forwards every call to the native
 * object and converts strings and arrays across the boundary. Because these are ComImport
 * declarations, member order, parameter order and DispIds must match the native type library
 * exactly.
 */
namespace LoggedDataEngineLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Calling new GetTimeSnapshotDataClass() makes the runtime create the native object whose
    /// class id is in the Guid attribute. With ClassInterfaceType.None no class interface is
    /// exposed, so calls go through IGetTimeSnapshotData, whose DispIds 1 to 7 this class repeats
    /// and must keep aligned.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4019D3FF-71DC-41A8-83A5-EE3014BFCDFD")]
    [ComImport()]
    public class GetTimeSnapshotDataClass : IGetTimeSnapshotData, GetTimeSnapshotData {
        
        /// <summary>
        /// Returns the time the engine used in actualTime together with x and y arrays. The element
        /// type is not fixed by the signature, so callers cast the returned Array before reading
        /// its items.
        /// </summary>
        [DispId(1)]
        public virtual extern void GetData([In()] double time, out double actualTime, out System.Array xData, out System.Array yData);
        
        [DispId(2)]
        public virtual extern void NearestTimePoint([In()] double time, out double actualTime);
        
        [DispId(3)]
        public virtual extern void GetDataAtEnd(out double actualTime, out System.Array xData, out System.Array yData);
        
        [DispId(4)]
        public virtual extern double GetMissingValue();
        
        [DispId(5)]
        public virtual extern void GetDataExtent(out double StartTime, out double EndTime);
        
        [DispId(6)]
        public virtual extern int GetNumberOfPoints([In()] double time, out double actualTime);
        
        /// <summary>
        /// The x and y values each have their own missing-value getter, so values from xData and
        /// yData should be checked against the matching one.
        /// </summary>
        [DispId(7)]
        public virtual extern double GetMissingValueX();
    }
    
    /// <summary>
    /// One native object serves both initialise from IHighDataRateReplayCollator and the queries of
    /// IGetCollatedData, so a reference to it can be cast to either interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C2E94ADA-F0FF-4EEC-9AEE-C962EE3D381E")]
    [ComImport()]
    public class HighDataRateReplayCollatorClass : IHighDataRateReplayCollator, HighDataRateReplayCollator, IGetCollatedData {
        
        [DispId(1)]
        public virtual extern void initialise([In()] double baseDataInterval, [In()] double baseline, [In()] double amplitude, [In()] double frequency, [In()] double offset);
        
        /// <summary>
        /// These members implement IGetCollatedData, so any signature change must be made in both
        /// places or the class no longer satisfies the interface.
        /// </summary>
        public virtual extern double SingleDataPoint([In()] double time, out double actualTime);
        
        public virtual extern double SingleDataPointAtEnd(out double actualTime);
        
        public virtual extern void GetDataExtent(out double StartTime, out double EndTime);
        
        public virtual extern int NumberOfPoints([In()] double StartTime, [In()] double EndTime, [In()] int minimumPoints, out double actualStart, out double interval);
        
        public virtual extern void GetData([In()] double StartTime, [In()] double EndTime, [In()] int minimumPoints, out double actualStart, out double interval, out System.Array xData, out System.Array yData);
        
        public virtual extern double GetMissingValue();
    }

    /// <summary>
    /// 4288 is the sum of the TypeLibTypeFlags values FDual (64), FNonExtensible (128) and
    /// FDispatchable (4096). This interface and the others with that value can therefore be called
    /// through the vtable or through IDispatch by DispId. For vtable calls the declaration order is
    /// the slot order, so members must not be reordered or inserted.
    /// </summary>
    [Guid("8DCC0395-FD7D-410C-BDF0-3793802D27BA")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface ICellNumberLiveDataSource {
        
        /// <summary>
        /// invalidValue is an int here, while ILiveCollator.initialise takes it as a double.
        /// Callers must pass a value that fits each type.
        /// </summary>
        [DispId(1)]
        void initialise([In()] double baseDataInterval, [In()] int EntityID, [In()] int groupID, [In()] int categoryID, [In()] int ueID, [In()] int dataItemID, [In()] int instanceID, [In()] int invalidValue, [In()] int NumberOfPoints);
    }

    [Guid("14EB16F2-6A66-4426-A0B6-EA86E5058C0D")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface IGetCellNumberData {
        
        /// <summary>
        /// Returns an untyped System.Array with actualTime reporting the time used.
        /// GetNumberOfCells takes the same inputs and returns only a count.
        /// </summary>
        [DispId(1)]
        System.Array GetCellNumbers([In()] double time, out double actualTime);
        
        [DispId(2)]
        int GetNumberOfCells([In()] double time, out double actualTime);
        
        [DispId(3)]
        void GetDataExtent(out double StartTime, out double EndTime);
    }

    [Guid("12F9A476-C2D8-43DE-96FB-2322B7584F5E")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface IGetCollatedData {
        
        [DispId(1)]
        double SingleDataPoint([In()] double time, out double actualTime);
        
        [DispId(2)]
        double SingleDataPointAtEnd(out double actualTime);
        
        [DispId(3)]
        void GetDataExtent(out double StartTime, out double EndTime);
        
        /// <summary>
        /// Takes the same StartTime, EndTime and minimumPoints as GetData and returns the same
        /// actualStart and interval out values. It yields a count in place of the x and y arrays.
        /// </summary>
        [DispId(4)]
        int NumberOfPoints([In()] double StartTime, [In()] double EndTime, [In()] int minimumPoints, out double actualStart, out double interval);
        
        [DispId(5)]
        void GetData([In()] double StartTime, [In()] double EndTime, [In()] int minimumPoints, out double actualStart, out double interval, out System.Array xData, out System.Array yData);
        
        [DispId(6)]
        double GetMissingValue();
    }

    /// <summary>
    /// GetTimeSnapshotDataClass implements this interface with the same seven members and DispIds.
    /// A member added here must also be added to that class, or the class no longer compiles.
    /// </summary>
    [Guid("1BE88EB0-EA3F-4A2A-9015-C60428EBF043")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface IGetTimeSnapshotData {
        
        [DispId(1)]
        void GetData([In()] double time, out double actualTime, out System.Array xData, out System.Array yData);
        
        [DispId(2)]
        void NearestTimePoint([In()] double time, out double actualTime);
        
        [DispId(3)]
        void GetDataAtEnd(out double actualTime, out System.Array xData, out System.Array yData);
        
        [DispId(4)]
        double GetMissingValue();
        
        [DispId(5)]
        void GetDataExtent(out double StartTime, out double EndTime);
        
        [DispId(6)]
        int GetNumberOfPoints([In()] double time, out double actualTime);
        
        [DispId(7)]
        double GetMissingValueX();
    }

    [Guid("8F54BDAC-6F7E-4A43-8A15-9689E3471ADE")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface IHighDataRateReplayCollator {
        
        [DispId(1)]
        void initialise([In()] double baseDataInterval, [In()] double baseline, [In()] double amplitude, [In()] double frequency, [In()] double offset);
    }

    [Guid("55A6CC66-BF6D-4A55-99A3-E20F21740C8E")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface ILiveCollator {
        
        /// <summary>
        /// Takes the same six id parameters, in the same order, as
        /// ICellNumberLiveDataSource.initialise. It ends with a double invalidValue and has no
        /// point count.
        /// </summary>
        [DispId(1)]
        void initialise([In()] double baseDataInterval, [In()] int EntityID, [In()] int groupID, [In()] int categoryID, [In()] int ueID, [In()] int dataItemID, [In()] int instanceID, [In()] double invalidValue);
    }

    [Guid("ECF80CCB-8385-4E0B-984B-718E8CE6C810")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface ILogData {
        
        /// <summary>
        /// lMsgAddress is a 64-bit long, not a pointer type, so the marshaller copies only the
        /// integer and not the memory it refers to. MessageSize travels beside it as a separate
        /// int.
        /// </summary>
        [DispId(1)]
        void reportMessage([In()] int MessageSize, [In()] long lMsgAddress);
        
        [DispId(2)]
        void createMessageChannel([In()] int EntityID, [In()] int Priority);
        
        [DispId(3)]
        void releaseMessageChannel();
    }

    [Guid("9413301A-F593-4DA3-B717-348348F03862")]
    [TypeLibType(4288)]
    [ComImport()]
    public interface ILogDataEngine {
        
        [DispId(1)]
        void initialise();
        
        /// <summary>
        /// Out parameters marked BStr come back as native BSTRs that the marshaller turns into
        /// managed strings. The same holds for every out string in this interface.
        /// </summary>
        [DispId(2)]
        void getAllMeasurementXMLFiles([MarshalAs(UnmanagedType.BStr)] out string filePath);
        
        /// <summary>
        /// BaseFactory is passed by ref, so the native side works on the caller's int and may
        /// change its value during the call.
        /// </summary>
        [DispId(3)]
        void registerFactory([In()] short EntityID, [In()] ref int BaseFactory);
        
        [DispId(4)]
        void cleanup();
        
        /// <summary>
        /// LogPortNumber is a signed 16-bit short, so it can carry only -32768 to 32767. The result
        /// comes back in loggedDataInterface as a 64-bit long, not as a typed COM reference.
        /// </summary>
        [DispId(5)]
        void connectToLogPort([In()] [MarshalAs(UnmanagedType.BStr)] string strLogPortIP, [In()] short LogPortNumber, out long loggedDataInterface);
        
        [DispId(6)]
        void ClearBadMessageCount();
        
        [DispId(7)]
        void disconnectFromLogPort();
        
        /// <summary>
        /// Plain bool parameters in a COM method marshal by default as VARIANT_BOOL, where true
        /// travels as -1 and false as 0.
        /// </summary>
        [DispId(8)]
        void setLoggingConfig([In()] [MarshalAs(UnmanagedType.BStr)] string strLogDirectory, [In()] [MarshalAs(UnmanagedType.BStr)] string strSessionDir, [In()] [MarshalAs(UnmanagedType.BStr)] string strMacName, [In()] bool isCreateDir, [In()] bool isStopOnErr, [In()] bool isGenErrOnOvrLd);
        
        [DispId(9)]
        void startLogging();
        
        [DispId(10)]
        void stopLogging();
        
        [DispId(11)]
        void setTimeCalibrationParams([In()] [MarshalAs(UnmanagedType.BStr)] string strDSPTime, [In()] [MarshalAs(UnmanagedType.BStr)] string strPPCTime);
        
        [DispId(12)]
        void getRecentLogFolder([MarshalAs(UnmanagedType.BStr)] out string strLogFolder);
        
        [DispId(13)]
        void getSessionLogFolder([MarshalAs(UnmanagedType.BStr)] out string strSessionFolder);
        
        /// <summary>
        /// Returns EntityID as a short along with start and end times as longs. stopPlaying and
        /// closePlayFile take a short, while the timestamp getters and playSectionOfFile take an
        /// int, so the short value widens without loss.
        /// </summary>
        [DispId(14)]
        void loadFileForPlay([In()] [MarshalAs(UnmanagedType.BStr)] string strBinaryFile, [In()] short PlayType, out short EntityID, out long StartTime, out long EndTime);
        
        [DispId(15)]
        void getItemConfiguration([In()] [MarshalAs(UnmanagedType.BStr)] string ItemAlias, [MarshalAs(UnmanagedType.BStr)] out string ItemConfigXML);
        
        [DispId(16)]
        void getReplayLoggingTimeStampDelta([In()] int EntityID, out long TimeStampDelta);
        
        [DispId(17)]
        void resetReplayLoggingTimeStamp([In()] int EntityID);
        
        [DispId(18)]
        void getReplayLoggingTimeStamp([In()] int EntityID, out long TimeStamp);
        
        [DispId(19)]
        void getBinaryFileStartTime([In()] int EntityID, out long TimeStamp);
        
        [DispId(20)]
        void getBinaryFileEndTime([In()] int EntityID, out long TimeStamp);
        
        [DispId(21)]
        void stopPlaying([In()] short EntityID);
        
        [DispId(22)]
        void setLastRunScript([In()] [MarshalAs(UnmanagedType.BStr)] string LastRunScript);
        
        [DispId(23)]
        void setConversionConfigProperties([In()] short ConversionType, [In()] short DeleteBinaryFiles, [In()] short SplitFile, [In()] short ShowEmptyFile, [In()] short ConversionSeparator, [In()] short ShowMissingSamples, [In()] short SplitColumnWise, [In()] int FileSize, [In()] short TabType);
        
        [DispId(24)]
        void setConversionConfigViewOptionProperties([In()] [MarshalAs(UnmanagedType.BStr)] string CSVViewerPath, [In()] short ShowFileViewDialog, [In()] [MarshalAs(UnmanagedType.BStr)] string TextEditorPath);
        
        [DispId(25)]
        void startAnalysisSession();
        
        [DispId(26)]
        void stopAnalysisSession();
        
        [DispId(27)]
        void closePlayFile([In()] short EntityID);
        
        [DispId(28)]
        void addFileForConversion([In()] [MarshalAs(UnmanagedType.BStr)] string strBinaryFilePath);
        
        /// <summary>
        /// ProgressDlg is typed object but marshalled as IUnknown, so any COM-visible object can be
        /// passed and the native side receives its IUnknown pointer.
        /// </summary>
        [DispId(29)]
        void startConversion([In()] short ConversionType, [In()] [MarshalAs(UnmanagedType.IUnknown)] object ProgressDlg);
        
        [DispId(30)]
        void getBinaryFileInfo([In()] [MarshalAs(UnmanagedType.BStr)] string strFilePath, [MarshalAs(UnmanagedType.BStr)] out string strGroupsAls, [MarshalAs(UnmanagedType.BStr)] out string strGrpsDescr);
        
        [DispId(31)]
        void getConvertedFileNames([MarshalAs(UnmanagedType.BStr)] out string strFilenames);
        
        [DispId(32)]
        void setConvStartedByProxyOrScriptState([In()] bool is3rdPartyApp);
        
        [DispId(33)]
        void getReplayLoggingTimeStampRange([In()] int EntityID, out long TimeStampRange);
        
        [DispId(34)]
        void getLiveLoggingTimeStampDelta([In()] int EntityID, out long LiveTmStmpDelta);
        
        [DispId(35)]
        void closeLDI();
        
        /// <summary>
        /// Unlike the other per-entity getters, the out value comes first and EntityID second, and
        /// the result is an unsigned ulong. The declared order is what the native method expects
        /// and must be kept.
        /// </summary>
        [DispId(36)]
        void getLoggingTimeOffset(out ulong TimeOffset, [In()] int EntityID);
        
        [DispId(37)]
        void setSoftwareInfo([In()] [MarshalAs(UnmanagedType.BStr)] string strCompany, [In()] [MarshalAs(UnmanagedType.BStr)] string strParent, [In()] [MarshalAs(UnmanagedType.BStr)] string strRelType, [MarshalAs(UnmanagedType.BStr)] string strTMAName, [In()] [MarshalAs(UnmanagedType.BStr)] string strReleaseVer, [In()] [MarshalAs(UnmanagedType.BStr)] string strReserve);
        
        /// <summary>
        /// Takes start and end timestamps as longs and reports actualStart and actualEnd.
        /// playSectionOfFileInReverse has the identical signature, so the two differ only in which
        /// native method runs.
        /// </summary>
        [DispId(38)]
        void playSectionOfFile([In()] int EntityID, [In()] long startTimestamp, [In()] long endTimestamp, out long actualStart, out long actualEnd);
        
        [DispId(39)]
        void resetCollators();
        
        [DispId(40)]
        void getStaticItemConfigXML([MarshalAs(UnmanagedType.BStr)] out string strItemConfig);
        
        [DispId(41)]
        void setUserItemConfigXML([In()] [MarshalAs(UnmanagedType.BStr)] string strItemConfigXML);
        
        [DispId(42)]
        void playSectionOfFileInReverse([In()] int EntityID, [In()] long startTimestamp, [In()] long endTimestamp, out long actualStart, out long actualEnd);
        
        /// <summary>
        /// Two int byte counts precede two command strings, which are passed as BSTRs built from
        /// the managed strings for the duration of the call.
        /// </summary>
        [DispId(43)]
        void setTmiPcoSettings([In()] int tmiSnapshotSampleSizeBytes, [In()] int tmiSnapshotTargetRateBytes, [In()] [MarshalAs(UnmanagedType.BStr)] string tmiConfigHlcCmdStr, [In()] [MarshalAs(UnmanagedType.BStr)] string tmiConfigDspCmdStr);
        
        [DispId(44)]
        void stopConversion();
        
        [DispId(45)]
        void resetInfoLogging();
    }

    /// <summary>
    /// Coclass interfaces: each carries the Guid of its class's first interface and names the
    /// class in CoClass, so new GetCollatedData() creates a GetCollatedDataClass.
    /// </summary>
    [Guid("1BE88EB0-EA3F-4A2A-9015-C60428EBF043")]
    [CoClass(typeof(GetTimeSnapshotDataClass))]
    [ComImport()]
    public interface GetTimeSnapshotData : IGetTimeSnapshotData {
    }

    [Guid("8F54BDAC-6F7E-4A43-8A15-9689E3471ADE")]
    [CoClass(typeof(HighDataRateReplayCollatorClass))]
    [ComImport()]
    public interface HighDataRateReplayCollator : IHighDataRateReplayCollator {
    }

    [Guid("8DCC0395-FD7D-410C-BDF0-3793802D27BA")]
    [CoClass(typeof(CellNumberLiveDataSourceClass))]
    [ComImport()]
    public interface CellNumberLiveDataSource : ICellNumberLiveDataSource {
    }

    [Guid("14EB16F2-6A66-4426-A0B6-EA86E5058C0D")]
    [CoClass(typeof(GetCellNumberDataClass))]
    [ComImport()]
    public interface GetCellNumberData : IGetCellNumberData {
    }

    [Guid("12F9A476-C2D8-43DE-96FB-2322B7584F5E")]
    [CoClass(typeof(GetCollatedDataClass))]
    [ComImport()]
    public interface GetCollatedData : IGetCollatedData {
    }
}
