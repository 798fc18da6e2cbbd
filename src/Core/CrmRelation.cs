/*
 * Attribute for fields and properties that records the name of a relation as text in Method. One
 * constructor takes the name as a free string. Each other overload takes a member of one
 * per-module relation enum and stores its ToString(), which is the member's name with underscores
 * kept: ContactsRelations.Sales_Orders becomes "Sales_Orders". Overload resolution picks the
 * constructor from the enum type of the argument, so each typed overload yields the same kind of
 * string. CrmSearch keeps a list of these objects.
 */
using System;
using DorreNex.priroto.rest.Core;
using Newtonsoft.Json.Linq;

namespace DorreNex.priroto.rest.Core
{
    /// <summary>
    /// AllowMultiple keeps its default of false, so a field or property can carry at most one
    /// CrmRelation. Inherited defaults to true.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CrmRelation : Attribute
    {
        /// <summary>
        /// Public and writable, so the value a constructor sets can be changed later. It is the
        /// only state the attribute holds.
        /// </summary>
        public string Method;

        /// <summary>
        /// The text is stored without any check, so null or a name found in no relation enum is
        /// accepted.
        /// </summary>
        public CrmRelation(string method)
        {
            Method = method;
        }

        /// <summary>
        /// AccountsRelations.Parent, whose value is 9, is stored as "Parent", not "9".
        /// </summary>
        public CrmRelation(AccountsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// OrganizationsRelations.Esign_Documents is stored as "Esign_Documents".
        /// </summary>
        public CrmRelation(OrganizationsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ActivitiesRelations.Invitation_Events is stored as "Invitation_Events".
        /// </summary>
        public CrmRelation(ActivitiesRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// CampaignsRelations.Campaign_Unsubscriptions is stored as "Campaign_Unsubscriptions". The
        /// name is kept, not its value 23.
        /// </summary>
        public CrmRelation(CampaignsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ClientResponsabilityUnitsRelations.Sales_Channels is stored as "Sales_Channels", plural,
        /// unlike the singular Sales_Channel in other enums.
        /// </summary>
        public CrmRelation(ClientResponsabilityUnitsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// CommunicationActionsRelations.Creator is stored as "Creator". Any enum with a Creator
        /// member gives the same text, so Method alone does not show which enum was passed.
        /// </summary>
        public CrmRelation(CommunicationActionsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ContactsRelations.Interest_Group_Targets is stored as "Interest_Group_Targets".
        /// </summary>
        public CrmRelation(ContactsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ContractsRelations.Projects is stored as "Projects".
        /// </summary>
        public CrmRelation(ContractsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// Contract2sRelations.Rows is stored as "Rows".
        /// </summary>
        public CrmRelation(Contract2sRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(Contract2RowsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// DiscussionPostsRelations has no members, so only a cast value can reach this
        /// constructor. (DiscussionPostsRelations)0 is stored as the digit string "0".
        /// </summary>
        public CrmRelation(DiscussionPostsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// DocumentsRelations.Faqs is stored as "Faqs".
        /// </summary>
        public CrmRelation(DocumentsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// EmailsRelations.Quote is stored as "Quote".
        /// </summary>
        public CrmRelation(EmailsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// EntitiesRelations.Owner, whose value is 0, is stored as "Owner".
        /// </summary>
        public CrmRelation(EntitiesRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// FaqsRelations.Product is stored as "Product".
        /// </summary>
        public CrmRelation(FaqsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// Relations, the only member of InterestGroupsRelations, is stored as "Relations".
        /// </summary>
        public CrmRelation(InterestGroupsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// InterestGroupRelationsRelations.User_Sources is stored as "User_Sources".
        /// </summary>
        public CrmRelation(InterestGroupRelationsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(InvitationEventsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// InvitationEventRegistrationsRelations.Event is stored as "Event".
        /// </summary>
        public CrmRelation(InvitationEventRegistrationsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// InvoicesRelations.End_Customer is stored as "End_Customer".
        /// </summary>
        public CrmRelation(InvoicesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(InvoicePaymentsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// InvoiceRecurringInfoRelations.Sales_Order is stored as "Sales_Order".
        /// </summary>
        public CrmRelation(InvoiceRecurringInfoRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(InvoiceRowsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// LeadsRelations.Relations is stored as "Relations".
        /// </summary>
        public CrmRelation(LeadsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PaymentsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// PicklistsRelations is also empty, so a cast such as (PicklistsRelations)3 is stored as
        /// "3".
        /// </summary>
        public CrmRelation(PicklistsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PicklistValuesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PicklistValueTranslationRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PortalsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PortalUsersRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PotentialsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// PlansRelations has no members, so Method here can only be a number in text form, such as
        /// "0".
        /// </summary>
        public CrmRelation(PlansRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PlanAreasRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PlanTypesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PlanRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PriceBooksRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ProductsRelations.Files is stored as "Files".
        /// </summary>
        public CrmRelation(ProductsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProductBundlesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProjectsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProjectExpensesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProjectRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PurchaseOrdersRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PurchaseOrderRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(QAAnswersRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(QATemplatesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(QuotesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(QuoteRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ReceiptsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ReceiptRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SalesChannelsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SalesGroupsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SalesLocationsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SalesOrdersRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SalesOrderRowsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// SpacesRelations.Sales_Location is stored as "Sales_Location".
        /// </summary>
        public CrmRelation(SpacesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(StudyPlansRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(StudyPlanCoursesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(TargetGroupsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// TicketsRelations.Updater is stored as "Updater".
        /// </summary>
        public CrmRelation(TicketsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(UsersRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// GroupsRelations.Created_Study_Plans is stored as "Created_Study_Plans".
        /// </summary>
        public CrmRelation(GroupsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(VendorsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// WarehousesRelations has no members, so (WarehousesRelations)0 gives "0".
        /// </summary>
        public CrmRelation(WarehousesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(WarehouseProductStocksRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(WarehouseProductStockChangesRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// DashboardsRelations.Sales_Groups is stored as "Sales_Groups".
        /// </summary>
        public CrmRelation(DashboardsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// DashboardItemsRelations.Dashboard is stored as "Dashboard".
        /// </summary>
        public CrmRelation(DashboardItemsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(DashboardTemplatesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(DashboardItemPresetsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ListViewsRelations.Creator is stored as "Creator".
        /// </summary>
        public CrmRelation(ListViewsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// BillingCompaniesRelations.Billing_Company_Banks is stored as "Billing_Company_Banks".
        /// </summary>
        public CrmRelation(BillingCompaniesRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// BillingCompanyBanksRelations.Billing_Company is stored as "Billing_Company".
        /// </summary>
        public CrmRelation(BillingCompanyBanksRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(TasksRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(RelatedListsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// FilesRelations.Mass_Events is stored as "Mass_Events".
        /// </summary>
        public CrmRelation(FilesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(DeletedEntitiesRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// MassMailingsRelations.Email_Template is stored as "Email_Template".
        /// </summary>
        public CrmRelation(MassMailingsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(EmailTemplatesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(HolidaysRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// DatesRelations.Holidays is stored as "Holidays".
        /// </summary>
        public CrmRelation(DatesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(CurrenciesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(CurrencyInfosRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProductTaxesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(TaxClassInfosRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProjectStaffsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(ProjectStaffAssignmentsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(NotificationsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// RelationsRelations.Esign_Documents is stored as "Esign_Documents".
        /// </summary>
        public CrmRelation(RelationsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// LayoutTabsRelations.Layout_Components is stored as "Layout_Components".
        /// </summary>
        public CrmRelation(LayoutTabsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// LayoutComponentsRelations.Tab is stored as "Tab".
        /// </summary>
        public CrmRelation(LayoutComponentsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// EsignDocumentsRelations.Signatories is stored as "Signatories".
        /// </summary>
        public CrmRelation(EsignDocumentsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(EsignSignMethodsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// EsignSignatoriesRelations.Sign_Method is stored as "Sign_Method".
        /// </summary>
        public CrmRelation(EsignSignatoriesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SurveysRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(SurveyAnswersRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// ActivityExpensesRelations.Approver is stored as "Approver".
        /// </summary>
        public CrmRelation(ActivityExpensesRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(PublicSettingsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// MassEventsRelations.Header_File is stored as "Header_File".
        /// </summary>
        public CrmRelation(MassEventsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// MassEventRowsRelations.Registrations is stored as "Registrations".
        /// </summary>
        public CrmRelation(MassEventRowsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(MassEventRegistrationsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// MassEventRegistrationProductsRelations.Registration is stored as "Registration".
        /// </summary>
        public CrmRelation(MassEventRegistrationProductsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(MassEventStaffsRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// MassEventProductsRelations.Mass_Event_Row is stored as "Mass_Event_Row".
        /// </summary>
        public CrmRelation(MassEventProductsRelations method)
        {
            Method = method.ToString();
        }

        public CrmRelation(TriggersRelations method)
        {
            Method = method.ToString();
        }

        /// <summary>
        /// CampaignUnsubscriptionsRelations.Contact is stored as "Contact".
        /// </summary>
        public CrmRelation(CampaignUnsubscriptionsRelations method)
        {
            Method = method.ToString();
        }
    }
}
