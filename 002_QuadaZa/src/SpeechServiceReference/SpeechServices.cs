namespace SpeechServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultCode", Namespace="http://schemas.datacontract.org/2004/07/ContactCenter.Enums")]
    public enum ResultCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessListRunning = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownError = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownToken = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownObject = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotReady = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectInUse = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseError = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidXml = 107,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyLoggedIn = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyExists = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncompatibleData = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessDenied = 111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAllowed = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BadCrc = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidArgs = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOperation = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationAborted = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataAvailable = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoCTArchitect = 118,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoSpeechService = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoAgentMonitoringService = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AgentNotReachable = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoLicense = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileNotFound = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoRecordingManagementService = 124,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoReportingService = 125,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TooMuchData = 126,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskNoDefaultWorkingDir = 200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskReloadTemporaryBlocked = 201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurveyUnknownQuestion = 202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurveyUnknownResource = 203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurveyWebConnectionOffline = 204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurveyUpdateFailed = 205,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskUpdateCompatibilityWarnings = 206,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdInternalError = 290,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdSurveyAlreadyOnline = 291,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdInvalidName = 292,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdDuplicateName = 293,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdNoFreePosition = 294,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebProdUnknownSurvey = 295,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListTargetNotCompatible = 300,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListUnknownField = 301,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListUnknownContact = 302,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListFieldEncryptionNotAllowed = 303,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportInvalidFieldtype = 401,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportInvalidFilter = 402,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportErrorRetrievingFile = 403,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportInvalidFormula = 404,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportAbortedBySystem = 405,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportErrorRetrievingDatabaseName = 406,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportConnectionFailed = 407,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportEngineError = 408,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LockTimeout = 501,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyLocked = 502,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotLocked = 503,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailedNameAlreadyUsed = 601,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailedNTAccountAlreadyUsed = 602,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailedInternalNumberAlreadyUsed = 603,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailedDIDAlreadyUsed = 604,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInCallAnswered = 700,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInRinging = 701,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoRing = 702,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInBusy = 703,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoAnswer = 704,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoFreeChannel = 705,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNetworkProblem = 706,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInLocationNotFound = 707,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoAgentFound = 708,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInPickUpTelephone = 709,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoActiveCallFound = 710,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInNoActiveConversationFound = 711,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInTapiError = 712,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInActiveConversationInConference = 713,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListenInCallEnd = 714,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaNotReceived = 801,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaQuestionNotFound = 802,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaResponseNotFound = 803,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaTokenNotFound = 804,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaAgentNotFound = 805,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaBrokerNotFound = 806,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaQuestionNotAllowed = 807,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaInvalidToken = 808,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaLockFailed = 809,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaAvailabilityGetFailed = 810,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaSetFaceAllocationForQuestionNotAllowed = 811,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuotaSetWebAllocationForQuestionNotAllowed = 812,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialRinging = 901,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialNoRing = 902,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialBusy = 903,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialNoAnswer = 904,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialNoFreeChannel = 905,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialNetworkProblem = 906,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialTapiError = 907,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialAgentDisconnectedBeforeConnection = 908,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialAgentNotLoggedIn = 909,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialAgentInCall = 910,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialNoVoiceResources = 911,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialWrongNumber = 912,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManualDialMaxNumberOfCallsExceeded = 913,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JobInitFailed = 1001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JobDone = 1002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JobFailed = 1003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoTalvavanConnection = 10000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CacheLoading = 10001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TalvavanTimeout = 10002,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SpeechServiceReference.ISpeechService")]
    public interface ISpeechService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISpeechService/Test", ReplyAction="http://tempuri.org/ISpeechService/TestResponse")]
        System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> TestAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISpeechService/StartVoiceprintVerificationForCall", ReplyAction="http://tempuri.org/ISpeechService/StartVoiceprintVerificationForCallRespons" +
            "e")]
        System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> StartVoiceprintVerificationForCallAsync(long callId, int channel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISpeechService/CheckVoiceprintVerificationForCall", ReplyAction="http://tempuri.org/ISpeechService/CheckVoiceprintVerificationForCallRespons" +
            "e")]
        System.Threading.Tasks.Task<SpeechServiceReference.CheckVoiceprintVerificationForCallResponse> CheckVoiceprintVerificationForCallAsync(SpeechServiceReference.CheckVoiceprintVerificationForCallRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISpeechService/StopVoiceprintVerificationForCall", ReplyAction="http://tempuri.org/ISpeechService/StopVoiceprintVerificationForCallResponse" +
            "")]
        System.Threading.Tasks.Task<SpeechServiceReference.ResultCode> StopVoiceprintVerificationForCallAsync(long callId, int channel);
    }
}
