/*
 * Declares one enum per CRM module, each listing the names of that module's relations; CrmRelation
 * turns a member into text through ToString. No member has an explicit value, so members are
 * numbered from 0 by position. Inserting a member renumbers those after it, while the names
 * CrmRelation stores stay the same. Many enums begin with the same nine members, Owner, Creator,
 * Updater, Client_Responsability_Unit, Sales_Channel, Sales_Group, Sales_Location, Files and
 * Esign_Documents, numbered 0 to 8. Several enums have no members at all.
 */
using System;

namespace DorreNex.priroto.rest.Core
{
    /// <summary>
    /// 37 members, numbered 0 to 36. After the shared nine, Parent is 9, and Organizations is 36.
    /// </summary>
    public enum AccountsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Parent,
        Communication_Actions,
        Receipts,
        Children,
        Contacts,
        Emails,
        Invoices,
        Leads,
        Potentials,
        Projects,
        Quotes,
        Sales_Orders,
        Study_Plans,
        Tickets,
        Interest_Group_Sources,
        Interest_Group_Targets,
        Contracts,
        Expenses,
        Activities,
        Campaigns,
        Documents,
        Price_Books,
        Products,
        Target_Groups,
        Multi_Account_Projects,
        Payments,
        Relations,
        Organizations,
    }
    /// <summary>
    /// 24 members. Campaign is 9, right after the shared nine, and Expenses is 23.
    /// </summary>
    public enum ActivitiesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Campaign,
        Project,
        Space,
        Accounts,
        Campaigns,
        Contacts,
        Invoices,
        Leads,
        Potentials,
        Purchase_Orders,
        Quotes,
        Sales_Orders,
        Tickets,
        Invitation_Events,
        Expenses,
    }
    /// <summary>
    /// Seven members without the shared nine, so User is 0 and Invoice is 6.
    /// </summary>
    public enum ActivityExpensesRelations
    {
        User,
        Approver,
        Creator,
        Activity,
        Account,
        Product,
        Invoice,
    }
    /// <summary>
    /// Single member, so Billing_Company_Banks is 0 and is also this enum's default value.
    /// </summary>
    public enum BillingCompaniesRelations
    {
        Billing_Company_Banks,
    }
    public enum BillingCompanyBanksRelations
    {
        Billing_Company,
    }
    /// <summary>
    /// Contact is 0 and Campaign is 1.
    /// </summary>
    public enum CampaignUnsubscriptionsRelations
    {
        Contact,
        Campaign,
    }
    /// <summary>
    /// 24 members. Sub_Campaign is 9 and Campaign_Unsubscriptions is 23.
    /// </summary>
    public enum CampaignsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Sub_Campaign,
        Product,
        Vendor,
        Activities,
        Potentials,
        Quotes,
        Sales_Orders,
        Communication_Actions,
        Accounts,
        Contacts,
        Documents,
        Leads,
        Products,
        Payments,
        Campaign_Unsubscriptions,
    }
    /// <summary>
    /// 25 members without the shared nine. Sales_Channels is 0 and Vendors is 24.
    /// </summary>
    public enum ClientResponsabilityUnitsRelations
    {
        Sales_Channels,
        Users,
        Accounts,
        Activities,
        Campaigns,
        Contacts,
        Contracts,
        Documents,
        Emails,
        Faqs,
        Invitation_Events,
        Invoices,
        Leads,
        Potentials,
        Price_Books,
        Products,
        Projects,
        Purchase_Orders,
        Quotes,
        Sales_Orders,
        Spaces,
        Study_Plans,
        Target_Groups,
        Tickets,
        Vendors,
    }
    /// <summary>
    /// Four members, from Account at 0 to Creator at 3.
    /// </summary>
    public enum CommunicationActionsRelations
    {
        Account,
        Contact,
        Campaign,
        Creator,
    }
    /// <summary>
    /// 36 members. Account is 9 and Relations is 35.
    /// </summary>
    public enum ContactsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Account,
        Potential,
        Communication_Actions,
        Receipts,
        Emails,
        Invoices,
        Potentials,
        Projects,
        Purchase_Orders,
        Quotes,
        Sales_Orders,
        Study_Plans,
        Tickets,
        Interest_Group_Sources,
        Interest_Group_Targets,
        Registrations,
        Contracts,
        Portals,
        Activities,
        Campaigns,
        Documents,
        Price_Books,
        Products,
        Vendors,
        Target_Groups,
        Payments,
        Relations,
    }
    /// <summary>
    /// Contract is 0, Product is 1 and Space is 2.
    /// </summary>
    public enum Contract2RowsRelations
    {
        Contract,
        Product,
        Space,
    }
    /// <summary>
    /// 12 members: the shared nine, then Account at 9, Contact at 10 and Rows at 11.
    /// </summary>
    public enum Contract2sRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Account,
        Contact,
        Rows,
    }
    /// <summary>
    /// 11 members. Projects is 9 and Accounts is 10.
    /// </summary>
    public enum ContractsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Projects,
        Accounts,
    }
    /// <summary>
    /// Dashboard is the single member, with value 0.
    /// </summary>
    public enum DashboardItemsRelations
    {
        Dashboard,
    }
    /// <summary>
    /// Items is 0 and Sales_Groups is 1.
    /// </summary>
    public enum DashboardsRelations
    {
        Items,
        Sales_Groups,
    }
    /// <summary>
    /// Holidays is the only member, with value 0.
    /// </summary>
    public enum DatesRelations
    {
        Holidays,
    }
    /// <summary>
    /// 22 members, from Accounts at 9 through Tickets at 21.
    /// </summary>
    public enum DocumentsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Accounts,
        Campaigns,
        Contacts,
        Faqs,
        Invoices,
        Leads,
        Potentials,
        Products,
        Projects,
        Purchase_Orders,
        Quotes,
        Sales_Orders,
        Tickets,
    }
    /// <summary>
    /// Exactly the shared nine, so Esign_Documents is the last value, 8.
    /// </summary>
    public enum EmailTemplatesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// 14 members, from Account at 9 through Potential at 13.
    /// </summary>
    public enum EmailsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Account,
        Contact,
        Project,
        Quote,
        Potential,
    }
    /// <summary>
    /// Only the shared nine members, numbered 0 to 8.
    /// </summary>
    public enum EntitiesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Entity is 0, Creator 1, Signatories 2 and Files 3. Files is 3 here, not 7 as in the enums
    /// that start with the shared nine.
    /// </summary>
    public enum EsignDocumentsRelations
    {
        Entity,
        Creator,
        Signatories,
        Files,
    }
    /// <summary>
    /// Signatories is the one member, with value 0.
    /// </summary>
    public enum EsignSignMethodsRelations
    {
        Signatories,
    }
    /// <summary>
    /// Four members, from User at 0 through Esign_Document at 3.
    /// </summary>
    public enum EsignSignatoriesRelations
    {
        User,
        Contact,
        Sign_Method,
        Esign_Document,
    }
    /// <summary>
    /// 11 members. Product is 9 and Documents is 10.
    /// </summary>
    public enum FaqsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Product,
        Documents,
    }
    /// <summary>
    /// 33 members. The opening run lacks Files, so Esign_Documents is 7 here and Organizations is
    /// 32.
    /// </summary>
    public enum FilesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Esign_Documents,
        Account,
        Activity,
        Campaign,
        Contact,
        Contract,
        Contract2,
        Document,
        Email,
        Faq,
        Invitation_Event,
        Invoice,
        Lead,
        Plan,
        Price_Book,
        Product,
        Purchase_Order,
        Quote,
        Receipt,
        Space,
        Study_Plan,
        Target_Group,
        Ticket,
        Vendor,
        Mass_Events,
        Organizations,
    }
    /// <summary>
    /// 56 members, numbered 0 to 55, starting with Reports_To rather than Owner.
    /// Client_Responsability_Unit is 2 here, and the Created_ entries run from 30 to 53.
    /// </summary>
    public enum GroupsRelations
    {
        Reports_To,
        Subordinates,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Accounts,
        Activities,
        Campaigns,
        Contacts,
        Contracts,
        Documents,
        Emails,
        Faqs,
        Invitation_Events,
        Invoices,
        Leads,
        Potentials,
        Price_Books,
        Products,
        Projects,
        Purchase_Orders,
        Quotes,
        Sales_Orders,
        Spaces,
        Study_Plans,
        Target_Groups,
        Tickets,
        Vendors,
        Files,
        Created_Accounts,
        Created_Activities,
        Created_Campaigns,
        Created_Contacts,
        Created_Contracts,
        Created_Documents,
        Created_Emails,
        Created_Faqs,
        Created_Invitation_Events,
        Created_Invoices,
        Created_Leads,
        Created_Potentials,
        Created_Price_Books,
        Created_Products,
        Created_Projects,
        Created_Purchase_Orders,
        Created_Quotes,
        Created_Sales_Orders,
        Created_Spaces,
        Created_Study_Plans,
        Created_Target_Groups,
        Created_Tickets,
        Created_Vendors,
        Created_Files,
        Projects_Staff,
        Project_Assignments,
    }
    /// <summary>
    /// Nine members: Type at 0, then source and target pairs for accounts, contacts, users and
    /// invitation events, up to 8.
    /// </summary>
    public enum InterestGroupRelationsRelations
    {
        Type,
        Account_Sources,
        Account_Targets,
        Contact_Sources,
        Contact_Targets,
        User_Sources,
        User_Targets,
        Invitation_Event_Sources,
        Invitation_Event_Targets,
    }
    /// <summary>
    /// Relations is the only member, with value 0.
    /// </summary>
    public enum InterestGroupsRelations
    {
        Relations,
    }
    /// <summary>
    /// Event is 0 and Contact is 1.
    /// </summary>
    public enum InvitationEventRegistrationsRelations
    {
        Event,
        Contact,
    }
    /// <summary>
    /// 14 members, from Product at 9 through Activities at 13.
    /// </summary>
    public enum InvitationEventsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Product,
        Project,
        Invoices,
        Registrations,
        Activities,
    }
    /// <summary>
    /// Invoice is the one member, with value 0.
    /// </summary>
    public enum InvoicePaymentsRelations
    {
        Invoice,
    }
    /// <summary>
    /// Sales_Order is the one member, with value 0.
    /// </summary>
    public enum InvoiceRecurringInfoRelations
    {
        Sales_Order,
    }
    /// <summary>
    /// Product is 0, Owner 1 and Invoice 2, so Owner is not first here.
    /// </summary>
    public enum InvoiceRowsRelations
    {
        Product,
        Owner,
        Invoice,
    }
    /// <summary>
    /// 25 members. Account is 9 and Mass_Event is 24.
    /// </summary>
    public enum InvoicesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Account,
        End_Customer,
        Contact,
        Invitation_Event,
        Project,
        Quote,
        Sales_Order,
        Organization,
        Receipts,
        Invoice_Payments,
        Rows,
        Activities,
        Documents,
        Payments,
        Relations,
        Mass_Event,
    }
    /// <summary>
    /// Tab is the only member, with value 0.
    /// </summary>
    public enum LayoutComponentsRelations
    {
        Tab,
    }
    /// <summary>
    /// Layout_Components is the only member, with value 0.
    /// </summary>
    public enum LayoutTabsRelations
    {
        Layout_Components,
    }
    /// <summary>
    /// 17 members. Account is 9 and Relations is 16.
    /// </summary>
    public enum LeadsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Account,
        Receipts,
        Activities,
        Campaigns,
        Documents,
        Products,
        Payments,
        Relations,
    }
    /// <summary>
    /// Creator is 0 and Sales_Groups is 1.
    /// </summary>
    public enum ListViewsRelations
    {
        Creator,
        Sales_Groups,
    }
    /// <summary>
    /// Product is 0, Mass_Event 1 and Mass_Event_Row 2.
    /// </summary>
    public enum MassEventProductsRelations
    {
        Product,
        Mass_Event,
        Mass_Event_Row,
    }
    /// <summary>
    /// Registration is 0 and Product is 1.
    /// </summary>
    public enum MassEventRegistrationProductsRelations
    {
        Registration,
        Product,
    }
    /// <summary>
    /// Four members, from Mass_Event at 0 to Products at 3.
    /// </summary>
    public enum MassEventRegistrationsRelations
    {
        Mass_Event,
        Row,
        Contact,
        Products,
    }
    /// <summary>
    /// Five members, from Mass_Event at 0 to Products at 4.
    /// </summary>
    public enum MassEventRowsRelations
    {
        Mass_Event,
        Product,
        Space,
        Registrations,
        Products,
    }
    /// <summary>
    /// Mass_Event is 0 and Contact is 1.
    /// </summary>
    public enum MassEventStaffsRelations
    {
        Mass_Event,
        Contact,
    }
    /// <summary>
    /// 19 members. Product is 9, Header_File 11 and Staffs 18.
    /// </summary>
    public enum MassEventsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Product,
        Space,
        Header_File,
        Rows,
        Payments,
        Receipts,
        Invoices,
        Products,
        Registrations,
        Staffs,
    }
    /// <summary>
    /// 12 members. Campaign is 9, Email_Template 10 and Sender 11.
    /// </summary>
    public enum MassMailingsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
        Campaign,
        Email_Template,
        Sender,
    }
    /// <summary>
    /// Eight enums in a row, through NotificationsRelations, have no members. A value such as the
    /// default 0 prints as "0" through ToString.
    /// </summary>
    public enum CurrenciesRelations
    {
    }
    public enum CurrencyInfosRelations
    {
    }
    public enum DashboardItemPresetsRelations
    {
    }
    public enum DashboardTemplatesRelations
    {
    }
    public enum DeletedEntitiesRelations
    {
    }
    public enum DiscussionPostsRelations
    {
    }
    public enum HolidaysRelations
    {
    }
    public enum NotificationsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, from Owner at 0 to Esign_Documents at 8.
    /// </summary>
    public enum OrganizationsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Same nine members, so Files is 7 here as well.
    /// </summary>
    public enum PaymentsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Nine more empty enums follow, through PortalsRelations.
    /// </summary>
    public enum PicklistValueTranslationRelations
    {
    }
    public enum PicklistValuesRelations
    {
    }
    public enum PicklistsRelations
    {
    }
    public enum PlanAreasRelations
    {
    }
    public enum PlanRowsRelations
    {
    }
    public enum PlanTypesRelations
    {
    }
    public enum PlansRelations
    {
    }
    public enum PortalUsersRelations
    {
    }
    public enum PortalsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Sales_Group is 5.
    /// </summary>
    public enum PotentialsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Only the shared nine, so Updater is 2.
    /// </summary>
    public enum PriceBooksRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Both this enum and ProductTaxesRelations below are empty.
    /// </summary>
    public enum ProductBundlesRelations
    {
    }
    public enum ProductTaxesRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Client_Responsability_Unit is 3.
    /// </summary>
    public enum ProductsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Four empty enums follow, through ProjectStaffsRelations.
    /// </summary>
    public enum ProjectExpensesRelations
    {
    }
    public enum ProjectRowsRelations
    {
    }
    public enum ProjectStaffAssignmentsRelations
    {
    }
    public enum ProjectStaffsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Sales_Channel is 4.
    /// </summary>
    public enum ProjectsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Empty, as is PurchaseOrderRowsRelations below.
    /// </summary>
    public enum PublicSettingsRelations
    {
    }
    public enum PurchaseOrderRowsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Sales_Location is 6.
    /// </summary>
    public enum PurchaseOrdersRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Three empty enums follow, through QuoteRowsRelations.
    /// </summary>
    public enum QAAnswersRelations
    {
    }
    public enum QATemplatesRelations
    {
    }
    public enum QuoteRowsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Creator is 1.
    /// </summary>
    public enum QuotesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    public enum ReceiptRowsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Files is 7.
    /// </summary>
    public enum ReceiptsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    public enum RelatedListsRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Esign_Documents is 8.
    /// </summary>
    public enum RelationsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Five empty enums follow, from SalesChannelsRelations through SalesOrdersRelations.
    /// </summary>
    public enum SalesChannelsRelations
    {
    }
    public enum SalesGroupsRelations
    {
    }
    public enum SalesLocationsRelations
    {
    }
    public enum SalesOrderRowsRelations
    {
    }
    public enum SalesOrdersRelations
    {
    }
    /// <summary>
    /// Only the shared nine, so Owner is 0.
    /// </summary>
    public enum SpacesRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// Seven empty enums follow, through TaxClassInfosRelations.
    /// </summary>
    public enum StudyPlanCoursesRelations
    {
    }
    public enum StudyPlansRelations
    {
    }
    public enum SurveyAnswersRelations
    {
    }
    public enum SurveysRelations
    {
    }
    public enum TargetGroupsRelations
    {
    }
    public enum TasksRelations
    {
    }
    public enum TaxClassInfosRelations
    {
    }
    /// <summary>
    /// Only the shared nine, with Files at 7 and Esign_Documents at 8.
    /// </summary>
    public enum TicketsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// TriggersRelations and UsersRelations are both empty.
    /// </summary>
    public enum TriggersRelations
    {
    }
    public enum UsersRelations
    {
    }
    /// <summary>
    /// Only the shared nine, with Owner at 0 and Esign_Documents at 8.
    /// </summary>
    public enum VendorsRelations
    {
        Owner,
        Creator,
        Updater,
        Client_Responsability_Unit,
        Sales_Channel,
        Sales_Group,
        Sales_Location,
        Files,
        Esign_Documents,
    }
    /// <summary>
    /// The last three enums in the file have no members.
    /// </summary>
    public enum WarehouseProductStockChangesRelations
    {
    }
    public enum WarehouseProductStocksRelations
    {
    }
    public enum WarehousesRelations
    {
    }
}
