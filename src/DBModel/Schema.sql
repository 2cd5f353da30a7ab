-- The tables that the service reads and writes, with the columns and types that its entity
-- classes and its SQL use.
CREATE TABLE [dbo].[Modules_Logs] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [ApplicationName] nvarchar(100) NULL,
    [FunctionName] nvarchar(200) NULL,
    [Description] nvarchar(max) NULL,
    [Date] nvarchar(12) NULL
)
GO
CREATE TABLE [dbo].[Modules_Notifications] (
    [id] int IDENTITY(1,1) NOT NULL,
    [module_name] nvarchar(100) NULL,
    [subject] nvarchar(200) NULL,
    [body] nvarchar(max) NULL,
    [priority] int NOT NULL,
    [date] datetime NOT NULL,
    [isNotificationPopUp] bit NOT NULL,
    [isRead] bit NOT NULL
)
GO
CREATE TABLE [dbo].[WalletToPhoneReminder_SrvDetails] (
    [id] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [srv_name] nvarchar(100) NOT NULL,
    [srv_status] nvarchar(10) NOT NULL,
    [srv_dateCreated] nvarchar(17) NULL,
    [srv_dateProcessed] nvarchar(17) NULL,
    [srv_TreatedBy] int NULL,
    [priority] int NOT NULL
)
GO
CREATE TABLE [dbo].[User_Inbox] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [UserID] numeric(18, 0) NOT NULL,
    [Subject] nvarchar(200) NULL,
    [Body] nvarchar(max) NULL,
    [isDeleted] bit NOT NULL,
    [isRead] bit NOT NULL,
    [isViewed] bit NOT NULL,
    [isArchived] bit NOT NULL,
    [isInbox] bit NOT NULL,
    [isPayment] bit NOT NULL,
    [isDebit] bit NOT NULL,
    [isRequest] bit NOT NULL,
    [isMerchant] bit NOT NULL,
    [Flag] int NOT NULL,
    [AdditionalData] nvarchar(max) NULL,
    [URL] nvarchar(500) NULL,
    [Generator] nvarchar(100) NULL,
    [DateGenerated] nvarchar(20) NULL
)
GO
CREATE TABLE [dbo].[Transactions] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [Type] nvarchar(50) NOT NULL,
    [Status] nvarchar(50) NOT NULL,
    [TranSimID] nvarchar(50) NULL,
    [TimeStampCreated] nvarchar(15) NOT NULL,
    [TimeStampSent] nvarchar(15) NULL,
    [SenderPhone] nvarchar(200) NULL,
    [ReceiverPhone] nvarchar(200) NULL,
    [Amount] decimal(18, 2) NOT NULL,
    [Currency] nvarchar(10) NULL
)
GO
CREATE TABLE [dbo].[User_Master] (
    [UserID] bigint IDENTITY(1,1) NOT NULL,
    [MobileNo] nvarchar(200) NULL,
    [Fname] nvarchar(100) NULL,
    [Lname] nvarchar(100) NULL
)
GO
CREATE TABLE [dbo].[DynamicText] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [ClientType] tinyint NOT NULL,
    [Form] nvarchar(100) NULL,
    [Functions] nvarchar(100) NULL,
    [Event] nvarchar(100) NULL,
    [CurrentText] nvarchar(max) NULL,
    [isLatin] tinyint NOT NULL
)
GO
CREATE TABLE [dbo].[REC_Config] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [walletToExit_DaysToExpiry] int NOT NULL
)
GO
CREATE TABLE [dbo].[WalletToPhoneReminder_Config] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [RemindAfterCreation] int NOT NULL,
    [RemindBeforeExpiry] int NOT NULL,
    [ApplicationURL] nvarchar(500) NULL,
    [srv_MsTimeDelay] int NOT NULL
)
GO
CREATE TABLE [dbo].[MobilesConfig] (
    [ID] numeric(18, 0) IDENTITY(1,1) NOT NULL,
    [AreaCode] nvarchar(10) NOT NULL,
    [InternationalCode] nvarchar(10) NOT NULL,
    [MobileLength] int NOT NULL
)
GO
