-- The configuration the service needs to run: reminder days, expiry, message templates and this
-- instance (the srvName of App.config), ON with priority 1.
INSERT INTO [dbo].[WalletToPhoneReminder_Config] ([RemindAfterCreation], [RemindBeforeExpiry], [ApplicationURL], [srv_MsTimeDelay])
VALUES (2, 2, N'https://wallet.example.com/app', 30000)
GO
INSERT INTO [dbo].[REC_Config] ([walletToExit_DaysToExpiry]) VALUES (7)
GO
INSERT INTO [dbo].[DynamicText] ([ClientType], [Form], [Functions], [Event], [CurrentText], [isLatin])
VALUES (1, N'WalletToPhoneReminder', N'RemindPhoneToWallet After', N'send SMS to',
        N'{User} sent you {Amount} {Currency}. Get the app at {ApplicationURL} to claim it within {DaysToExpiry} days, before {DateofExpiry}.', 1)
INSERT INTO [dbo].[DynamicText] ([ClientType], [Form], [Functions], [Event], [CurrentText], [isLatin])
VALUES (1, N'WalletToPhoneReminder', N'RemindPhoneToWallet Before', N'send SMS to',
        N'{User} sent you {Amount} {Currency}. Get the app at {ApplicationURL} to claim it before {DaysofExpiry}.', 1)
INSERT INTO [dbo].[DynamicText] ([ClientType], [Form], [Functions], [Event], [CurrentText], [isLatin])
VALUES (1, N'WalletToPhoneReminder', N'RemindPhoneToWallet', N'send Notification From',
        N'{MobileNo} has not claimed your transfer yet: {NoOfDays} days left before it expires.', 1)
GO
INSERT INTO [dbo].[WalletToPhoneReminder_SrvDetails] ([srv_name], [srv_status], [srv_dateCreated], [srv_dateProcessed], [srv_TreatedBy], [priority])
VALUES (N'WalletToPhoneReminder_1', N'ON', N'20260101000000000', N'20260101000000000', NULL, 1)
GO
