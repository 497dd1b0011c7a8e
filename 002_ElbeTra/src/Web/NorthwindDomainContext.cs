namespace ElbeTra.Web {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using ElbeTra.Web.ClientBin;
    
    
    /// <summary>
    /// No documentation is currently available.
    /// </summary>
    public sealed class NorthwindDomainContext : DomainContext {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext() : 
                this(new WebDomainClient<INorthwindDomainServiceContract>(new System.Uri("ElbeTra-Web-NorthwindDomainService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class with the
        /// specified <paramref name="serviceUri"/>.
        /// </summary>
        /// <param name="serviceUri">URI to the root of the domain service.</param>
        public NorthwindDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<INorthwindDomainServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class with
        /// the specified <paramref name="domainClient"/>.
        /// </summary>
        /// <param name="domainClient">The <see cref="DomainClient"/> instance.</param>
        public NorthwindDomainContext(DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the set of <see cref="Customer"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Customer' query.
        /// </summary>
        public EntitySet<Customer> Customers {
            // Every EntitySet property returns the one set held by the context's container, not a
            // fresh collection. Entities loaded by any query whose result is of this type are
            // merged into it, so the set grows across loads and is shared by all readers of the
            // property. Before anything has been loaded, it is empty.
            get {
                // GetEntitySet<Customer> succeeds only because Customer is registered in the
                // container built by CreateEntityContainer. Removing that registration makes this
                // getter throw.
                return this.EntityContainer.GetEntitySet<Customer>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Customer}"/> that can be used to query all available
        /// instances of the 'Customers' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Customer}"/>.</returns>
        public EntityQuery<Customer> GetCustomersQuery() {
            // ValidateMethod checks the named query against the parameters it is given; a null
            // list means this query takes none. The name has to match the method exactly, or the
            // check fails before any query object is built.
            this.ValidateMethod("GetCustomersQuery", null);
            // The arguments are the server operation name, no parameters, no side effects, and
            // composable. The name must equal the contract method minus its Begin/End prefix
            // (GetCustomers pairs with BeginGetCustomers and EndGetCustomers), or the call cannot
            // be dispatched. Because it is composable, callers may add Where, OrderBy, Skip and
            // Take, and those are evaluated on the server. Because there are no side effects, the
            // query goes over HTTP GET, which matches the WebGet attribute on the contract.
            return base.CreateQuery<Customer>("GetCustomers", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Customer}"/> that can be used to query a single
        /// instance of the 'CustomersWithOrders' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Customer}"/>.</returns>
        public EntityQuery<Customer> GetCustomersWithOrdersQuery() {
            // This query returns Customer entities, the same as GetCustomers, so both load into
            // the same Customers set. Loading one after the other merges the results by key rather
            // than keeping two separate lists.
            this.ValidateMethod("GetCustomersWithOrdersQuery", null);
            // The operation name GetCustomersWithOrders must match BeginGetCustomersWithOrders on
            // the contract. Whatever it brings back beyond the customers depends on the server and
            // is not decided here.
            return base.CreateQuery<Customer>("GetCustomersWithOrders", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="CustomerDemographic"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'CustomerDemographic' query.
        /// </summary>
        public EntitySet<CustomerDemographic> CustomerDemographics {
            get {
                return this.EntityContainer.GetEntitySet<CustomerDemographic>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{CustomerDemographic}"/> that can be used to query a single
        /// instance of the 'CustomerDemographics' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{CustomerDemographic}"/>.</returns>
        public EntityQuery<CustomerDemographic> GetCustomerDemographicsQuery() {
            // CustomerDemographic is registered read-only, so the entities this query loads cannot
            // be edited on the client.
            this.ValidateMethod("GetCustomerDemographicsQuery", null);
            // The query is composable and free of side effects, like every query in this context,
            // so filtering and paging added by the caller are done on the server.
            return base.CreateQuery<CustomerDemographic>("GetCustomerDemographics", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Employee"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Employee' query.
        /// </summary>
        public EntitySet<Employee> Employees {
            get {
                return this.EntityContainer.GetEntitySet<Employee>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Employee}"/> that can be used to query
        /// all available instance of the 'Employees' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Employee}"/>.</returns>
        public EntityQuery<Employee> GetEmployeesQuery() {
            // Employees are registered with All, so loaded employees can be edited and then
            // submitted through SubmitChanges.
            this.ValidateMethod("GetEmployeesQuery", null);
            // The name GetEmployees pairs with BeginGetEmployees and EndGetEmployees on the
            // contract.
            return base.CreateQuery<Employee>("GetEmployees", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Order"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Order' query.
        /// </summary>
        public EntitySet<Order> Orders {
            get {
                return this.EntityContainer.GetEntitySet<Order>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Order}"/> that can be used to query
        /// all available instance of the 'Orders' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Order}"/>.</returns>
        public EntityQuery<Order> GetOrdersQuery() {
            // Orders are editable, but their Order_Detail rows are not. Submitting a changed order
            // sends only the order.
            this.ValidateMethod("GetOrdersQuery", null);
            // The name GetOrders pairs with BeginGetOrders on the contract.
            return base.CreateQuery<Order>("GetOrders", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Order_Detail"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Order_Detail' query.
        /// </summary>
        public EntitySet<Order_Detail> Order_Details {
            get {
                return this.EntityContainer.GetEntitySet<Order_Detail>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Order_Detail}"/> that can be used to query
        /// all available instance of the 'Order_Details' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Order_Detail}"/>.</returns>
        public EntityQuery<Order_Detail> GetOrder_DetailsQuery() {
            // The entities this query loads land in a read-only set, so any edit to an
            // Order_Detail throws on the client.
            this.ValidateMethod("GetOrder_DetailsQuery", null);
            // The name GetOrder_Details must match BeginGetOrder_Details, underscore included.
            return base.CreateQuery<Order_Detail>("GetOrder_Details", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Shipper"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Shipper' query.
        /// </summary>
        public EntitySet<Shipper> Shippers {
            get {
                return this.EntityContainer.GetEntitySet<Shipper>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Shipper}"/> that can be used to query
        /// all available instance of the 'Shippers' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Shipper}"/>.</returns>
        public EntityQuery<Shipper> GetShippersQuery() {
            // Shippers are editable and take part in SubmitChanges.
            this.ValidateMethod("GetShippersQuery", null);
            // The name GetShippers pairs with BeginGetShippers.
            return base.CreateQuery<Shipper>("GetShippers", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Alphabetical_list_of_product"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Alphabetical_list_of_product' query.
        /// </summary>
        public EntitySet<Alphabetical_list_of_product> Alphabetical_list_of_products {
            get {
                return this.EntityContainer.GetEntitySet<Alphabetical_list_of_product>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Alphabetical_list_of_product}"/> that can be used to query a single
        /// instance of the 'Alphabetical_list_of_products' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Alphabetical_list_of_product}"/>.</returns>
        public EntityQuery<Alphabetical_list_of_product> GetAlphabetical_list_of_productsQuery() {
            // The results land in a read-only set. Composing a filter keeps the filtering on the
            // server, so only matching rows cross the wire.
            this.ValidateMethod("GetAlphabetical_list_of_productsQuery", null);
            // The name GetAlphabetical_list_of_products must match
            // BeginGetAlphabetical_list_of_products, underscores and case included.
            return base.CreateQuery<Alphabetical_list_of_product>("GetAlphabetical_list_of_products", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Category"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Category' query.
        /// </summary>
        public EntitySet<Category> Categories {
            get {
                return this.EntityContainer.GetEntitySet<Category>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Category}"/> that can be used to query
        /// all available instance of the 'Categories' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Category}"/>.</returns>
        public EntityQuery<Category> GetCategoriesQuery() {
            // Categories are editable and take part in SubmitChanges.
            this.ValidateMethod("GetCategoriesQuery", null);
            // The name GetCategories pairs with BeginGetCategories.
            return base.CreateQuery<Category>("GetCategories", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Category_Sales_for_1997"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Category_Sales_for_1997' query.
        /// </summary>
        public EntitySet<Category_Sales_for_1997> Category_Sales_for_1997s {
            get {
                return this.EntityContainer.GetEntitySet<Category_Sales_for_1997>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Category_Sales_for_1997}"/> that can be used to query a single
        /// instance of the 'Category_Sales_for_1997' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Category_Sales_for_1997}"/>.</returns>
        public EntityQuery<Category_Sales_for_1997> GetCategory_Sales_for_1997Query() {
            // The method name keeps its Query suffix, while the string passed to CreateQuery drops
            // it. Both must be kept in step with the contract.
            this.ValidateMethod("GetCategory_Sales_for_1997Query", null);
            // The name GetCategory_Sales_for_1997 pairs with BeginGetCategory_Sales_for_1997.
            return base.CreateQuery<Category_Sales_for_1997>("GetCategory_Sales_for_1997", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Current_Product_List"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Current_Product_List' query.
        /// </summary>
        public EntitySet<Current_Product_List> Current_Product_Lists {
            get {
                return this.EntityContainer.GetEntitySet<Current_Product_List>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Current_Product_List}"/> that can be used to query a single
        /// instance of the 'Current_Product_Lists' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Current_Product_List}"/>.</returns>
        public EntityQuery<Current_Product_List> GetCurrent_Product_ListsQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetCurrent_Product_ListsQuery", null);
            // The name GetCurrent_Product_Lists pairs with BeginGetCurrent_Product_Lists.
            return base.CreateQuery<Current_Product_List>("GetCurrent_Product_Lists", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Customer_and_Suppliers_by_City"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Customer_and_Suppliers_by_City' query.
        /// </summary>
        public EntitySet<Customer_and_Suppliers_by_City> Customer_and_Suppliers_by_Cities {
            get {
                return this.EntityContainer.GetEntitySet<Customer_and_Suppliers_by_City>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Customer_and_Suppliers_by_City}"/> that can be used to query
        /// all available instance of the 'Customer_and_Suppliers_by_Cities' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Customer_and_Suppliers_by_City}"/>.</returns>
        public EntityQuery<Customer_and_Suppliers_by_City> GetCustomer_and_Suppliers_by_CitiesQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetCustomer_and_Suppliers_by_CitiesQuery", null);
            // The name GetCustomer_and_Suppliers_by_Cities pairs with
            // BeginGetCustomer_and_Suppliers_by_Cities.
            return base.CreateQuery<Customer_and_Suppliers_by_City>("GetCustomer_and_Suppliers_by_Cities", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="DailySales"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'DailySales1' query.
        /// </summary>
        public EntitySet<DailySales> DailySales {
            // The property is named DailySales, but the query that fills it is GetDailySales1.
            // Renaming one does not rename the other.
            get {
                return this.EntityContainer.GetEntitySet<DailySales>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{DailySales}"/> that can be used to query a single
        /// instance of the 'DailySales1' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{DailySales}"/>.</returns>
        public EntityQuery<DailySales> GetDailySales1Query() {
            // The name checked here is GetDailySales1Query, with the 1. It has to match this
            // method's own name, not the property's.
            this.ValidateMethod("GetDailySales1Query", null);
            // The operation string GetDailySales1 must match BeginGetDailySales1 on the contract.
            return base.CreateQuery<DailySales>("GetDailySales1", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Invoice"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Invoice' query.
        /// </summary>
        public EntitySet<Invoice> Invoices {
            get {
                return this.EntityContainer.GetEntitySet<Invoice>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Invoice}"/> that can be used to query a single
        /// instance of the 'Invoices' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Invoice}"/>.</returns>
        public EntityQuery<Invoice> GetInvoicesQuery() {
            // Invoices are registered with All, so loaded invoices can be changed and submitted.
            this.ValidateMethod("GetInvoicesQuery", null);
            // The name GetInvoices pairs with BeginGetInvoices.
            return base.CreateQuery<Invoice>("GetInvoices", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Order_Details_Extended"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Order_Details_Extended' query.
        /// </summary>
        public EntitySet<Order_Details_Extended> Order_Details_Extendeds {
            get {
                return this.EntityContainer.GetEntitySet<Order_Details_Extended>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Order_Details_Extended}"/> that can be used to query a single
        /// instance of the 'Order_Details_Extendeds' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Order_Details_Extended}"/>.</returns>
        public EntityQuery<Order_Details_Extended> GetOrder_Details_ExtendedsQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetOrder_Details_ExtendedsQuery", null);
            // The name GetOrder_Details_Extendeds pairs with BeginGetOrder_Details_Extendeds.
            return base.CreateQuery<Order_Details_Extended>("GetOrder_Details_Extendeds", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Order_Subtotal"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Order_Subtotal' query.
        /// </summary>
        public EntitySet<Order_Subtotal> Order_Subtotals {
            get {
                return this.EntityContainer.GetEntitySet<Order_Subtotal>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Order_Subtotal}"/> that can be used to query a single
        /// instance of the 'Order_Subtotals' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Order_Subtotal}"/>.</returns>
        public EntityQuery<Order_Subtotal> GetOrder_SubtotalsQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetOrder_SubtotalsQuery", null);
            // The name GetOrder_Subtotals pairs with BeginGetOrder_Subtotals.
            return base.CreateQuery<Order_Subtotal>("GetOrder_Subtotals", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Orders_Qry"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Orders_Qry' query.
        /// </summary>
        public EntitySet<Orders_Qry> Orders_Qries {
            get {
                return this.EntityContainer.GetEntitySet<Orders_Qry>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Orders_Qry}"/> that can be used to query
        /// all available instance of the 'Orders_Qries' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Orders_Qry}"/>.</returns>
        public EntityQuery<Orders_Qry> GetOrders_QriesQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetOrders_QriesQuery", null);
            // The name GetOrders_Qries pairs with BeginGetOrders_Qries.
            return base.CreateQuery<Orders_Qry>("GetOrders_Qries", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Product"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Product' query.
        /// </summary>
        public EntitySet<Product> Products {
            get {
                return this.EntityContainer.GetEntitySet<Product>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Product}"/> that can be used to query a single
        /// instance of the 'Products' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Product}"/>.</returns>
        public EntityQuery<Product> GetProductsQuery() {
            // Products are read-only on this client, so this query is for display and lookup only.
            this.ValidateMethod("GetProductsQuery", null);
            // The name GetProducts pairs with BeginGetProducts.
            return base.CreateQuery<Product>("GetProducts", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Product_Sales_for_1997"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Product_Sales_for_1997' query.
        /// </summary>
        public EntitySet<Product_Sales_for_1997> Product_Sales_for_1997s {
            get {
                return this.EntityContainer.GetEntitySet<Product_Sales_for_1997>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Product_Sales_for_1997}"/> that can be used to query a single
        /// instance of the 'Product_Sales_for_1997' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Product_Sales_for_1997}"/>.</returns>
        public EntityQuery<Product_Sales_for_1997> GetProduct_Sales_for_1997Query() {
            // The results land in a read-only set.
            this.ValidateMethod("GetProduct_Sales_for_1997Query", null);
            // The name GetProduct_Sales_for_1997 pairs with BeginGetProduct_Sales_for_1997.
            return base.CreateQuery<Product_Sales_for_1997>("GetProduct_Sales_for_1997", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Products_Above_Average_Price"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Products_Above_Average_Price' query.
        /// </summary>
        public EntitySet<Products_Above_Average_Price> Products_Above_Average_Prices {
            get {
                return this.EntityContainer.GetEntitySet<Products_Above_Average_Price>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Products_Above_Average_Price}"/> that can be used to query a single
        /// instance of the 'Products_Above_Average_Prices' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Products_Above_Average_Price}"/>.</returns>
        public EntityQuery<Products_Above_Average_Price> GetProducts_Above_Average_PricesQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetProducts_Above_Average_PricesQuery", null);
            // The name GetProducts_Above_Average_Prices pairs with
            // BeginGetProducts_Above_Average_Prices.
            return base.CreateQuery<Products_Above_Average_Price>("GetProducts_Above_Average_Prices", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Products_by_Category"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Products_by_Category' query.
        /// </summary>
        public EntitySet<Products_by_Category> Products_by_Categories {
            get {
                return this.EntityContainer.GetEntitySet<Products_by_Category>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Products_by_Category}"/> that can be used to query
        /// all available instance of the 'Products_by_Categories' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Products_by_Category}"/>.</returns>
        public EntityQuery<Products_by_Category> GetProducts_by_CategoriesQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetProducts_by_CategoriesQuery", null);
            // The name GetProducts_by_Categories pairs with BeginGetProducts_by_Categories.
            return base.CreateQuery<Products_by_Category>("GetProducts_by_Categories", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Region"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Region' query.
        /// </summary>
        public EntitySet<Region> Regions {
            get {
                return this.EntityContainer.GetEntitySet<Region>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Region}"/> that can be used to query a single
        /// instance of the 'Regions' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Region}"/>.</returns>
        public EntityQuery<Region> GetRegionsQuery() {
            // Regions are editable and take part in SubmitChanges.
            this.ValidateMethod("GetRegionsQuery", null);
            // The name GetRegions pairs with BeginGetRegions.
            return base.CreateQuery<Region>("GetRegions", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Sales_by_Category"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Sales_by_Category' query.
        /// </summary>
        public EntitySet<Sales_by_Category> Sales_by_Categories {
            get {
                return this.EntityContainer.GetEntitySet<Sales_by_Category>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Sales_by_Category}"/> that can be used to query
        /// all available instance of the 'Sales_by_Categories' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Sales_by_Category}"/>.</returns>
        public EntityQuery<Sales_by_Category> GetSales_by_CategoriesQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetSales_by_CategoriesQuery", null);
            // The name GetSales_by_Categories pairs with BeginGetSales_by_Categories.
            return base.CreateQuery<Sales_by_Category>("GetSales_by_Categories", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Sales_Totals_by_Amount"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Sales_Totals_by_Amount' query.
        /// </summary>
        public EntitySet<Sales_Totals_by_Amount> Sales_Totals_by_Amounts {
            get {
                return this.EntityContainer.GetEntitySet<Sales_Totals_by_Amount>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Sales_Totals_by_Amount}"/> that can be used to query a single
        /// instance of the 'Sales_Totals_by_Amounts' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Sales_Totals_by_Amount}"/>.</returns>
        public EntityQuery<Sales_Totals_by_Amount> GetSales_Totals_by_AmountsQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetSales_Totals_by_AmountsQuery", null);
            // The name GetSales_Totals_by_Amounts pairs with BeginGetSales_Totals_by_Amounts.
            return base.CreateQuery<Sales_Totals_by_Amount>("GetSales_Totals_by_Amounts", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Summary_of_Sales_by_Quarter"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Summary_of_Sales_by_Quarter' query.
        /// </summary>
        public EntitySet<Summary_of_Sales_by_Quarter> Summary_of_Sales_by_Quarters {
            get {
                return this.EntityContainer.GetEntitySet<Summary_of_Sales_by_Quarter>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Summary_of_Sales_by_Quarter}"/> that can be used to query
        /// all available instance of the 'Summary_of_Sales_by_Quarters' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Summary_of_Sales_by_Quarter}"/>.</returns>
        public EntityQuery<Summary_of_Sales_by_Quarter> GetSummary_of_Sales_by_QuartersQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetSummary_of_Sales_by_QuartersQuery", null);
            // The name GetSummary_of_Sales_by_Quarters pairs with
            // BeginGetSummary_of_Sales_by_Quarters.
            return base.CreateQuery<Summary_of_Sales_by_Quarter>("GetSummary_of_Sales_by_Quarters", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Summary_of_Sales_by_Year"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Summary_of_Sales_by_Year' query.
        /// </summary>
        public EntitySet<Summary_of_Sales_by_Year> Summary_of_Sales_by_Years {
            get {
                return this.EntityContainer.GetEntitySet<Summary_of_Sales_by_Year>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Summary_of_Sales_by_Year}"/> that can be used to query
        /// all available instance of the 'Summary_of_Sales_by_Years' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Summary_of_Sales_by_Year}"/>.</returns>
        public EntityQuery<Summary_of_Sales_by_Year> GetSummary_of_Sales_by_YearsQuery() {
            // The results land in a read-only set.
            this.ValidateMethod("GetSummary_of_Sales_by_YearsQuery", null);
            // The name GetSummary_of_Sales_by_Years pairs with BeginGetSummary_of_Sales_by_Years.
            return base.CreateQuery<Summary_of_Sales_by_Year>("GetSummary_of_Sales_by_Years", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Supplier"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Supplier' query.
        /// </summary>
        public EntitySet<Supplier> Suppliers {
            get {
                return this.EntityContainer.GetEntitySet<Supplier>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Supplier}"/> that can be used to query
        /// all available instance of the 'Suppliers' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Supplier}"/>.</returns>
        public EntityQuery<Supplier> GetSuppliersQuery() {
            // Suppliers are editable and take part in SubmitChanges.
            this.ValidateMethod("GetSuppliersQuery", null);
            // The name GetSuppliers pairs with BeginGetSuppliers.
            return base.CreateQuery<Supplier>("GetSuppliers", null, false, true);
        }
        
        /// <summary>
        /// Gets the set of <see cref="Territory"/> entities that can be
        /// loaded using the associated <see cref="NorthwindDomainContext"/>.  Entities within
        /// this set have a one-to-one correlation to results that would be retrieved
        /// by invoking the 'Territory' query.
        /// </summary>
        public EntitySet<Territory> Territories {
            get {
                return this.EntityContainer.GetEntitySet<Territory>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{Territory}"/> that can be used to query
        /// all available instance of the 'Territories' query.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{Territory}"/>.</returns>
        public EntityQuery<Territory> GetTerritoriesQuery() {
            // Territories are editable and take part in SubmitChanges.
            this.ValidateMethod("GetTerritoriesQuery", null);
            // The name GetTerritories pairs with BeginGetTerritories.
            return base.CreateQuery<Territory>("GetTerritories", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityContainer"/> instance that holds the entity sets of this context.
        /// </summary>
        /// <returns>The newly created <see cref="EntityContainer"/>.</returns>
        protected override EntityContainer CreateEntityContainer() {
            // The base DomainContext calls this once to build the container that backs every
            // EntitySet property. Returning a container that lacks a type would make that type's
            // property throw when it is read.
            return new NorthwindDomainContextEntityContainer();
        }
        
        /// <summary>
        /// Holds the entity sets of the <see cref="NorthwindDomainContext"/> together with the operations allowed on each.
        /// </summary>
        internal sealed class NorthwindDomainContextEntityContainer : EntityContainer {
            
            /// <summary>
            /// Initializes a new instance of the <see cref="NorthwindDomainContextEntityContainer"/> class.
            /// </summary>
            public NorthwindDomainContextEntityContainer() {
                // Each type exposed by a property above must be registered here, because
                // GetEntitySet<T> on a type that was never registered throws instead of returning
                // an empty set. The operations flag decides what the client may do with loaded
                // entities: None makes the set read-only, so adding, removing or editing its
                // entities throws, and it never contributes anything to SubmitChanges. All allows
                // add, edit and remove, and those changes are what SubmitChanges sends. The order
                // of registration carries no meaning, since sets are looked up by type.
                this.CreateEntitySet<Alphabetical_list_of_product>(EntitySetOperations.None);
                // Categories accept local changes. Widening or narrowing a flag here changes what
                // the server receives on submit, so it has to agree with the insert, update and
                // delete operations the service exposes for the same type.
                this.CreateEntitySet<Category>(EntitySetOperations.All);
                // This and the other sales summary sets are registered only so that query results
                // have a place to be cached. With None, any attempt to edit such a row on the
                // client fails at once, before any round trip.
                this.CreateEntitySet<Category_Sales_for_1997>(EntitySetOperations.None);
                this.CreateEntitySet<Current_Product_List>(EntitySetOperations.None);
                // Customers are editable, and so are Orders below, but their Order_Detail rows are
                // registered as read-only. Editing an order's lines therefore throws on the client
                // even though the order itself can be changed and submitted.
                this.CreateEntitySet<Customer>(EntitySetOperations.All);
                this.CreateEntitySet<Customer_and_Suppliers_by_City>(EntitySetOperations.None);
                this.CreateEntitySet<CustomerDemographic>(EntitySetOperations.None);
                this.CreateEntitySet<DailySales>(EntitySetOperations.None);
                this.CreateEntitySet<Employee>(EntitySetOperations.All);
                // Invoice is the one view-like type registered with All. Changes made to it will
                // be sent on submit, so a server without matching update operations would reject
                // that change set.
                this.CreateEntitySet<Invoice>(EntitySetOperations.All);
                this.CreateEntitySet<Order>(EntitySetOperations.All);
                // Order_Detail uses None while Order uses All. The lines of an order can be loaded
                // and displayed, but they cannot be added, removed or changed from this client.
                this.CreateEntitySet<Order_Detail>(EntitySetOperations.None);
                this.CreateEntitySet<Order_Details_Extended>(EntitySetOperations.None);
                this.CreateEntitySet<Order_Subtotal>(EntitySetOperations.None);
                this.CreateEntitySet<Orders_Qry>(EntitySetOperations.None);
                // Product uses None, so products are read-only here, even though Categories and
                // Suppliers, which products refer to, are editable.
                this.CreateEntitySet<Product>(EntitySetOperations.None);
                this.CreateEntitySet<Product_Sales_for_1997>(EntitySetOperations.None);
                this.CreateEntitySet<Products_Above_Average_Price>(EntitySetOperations.None);
                this.CreateEntitySet<Products_by_Category>(EntitySetOperations.None);
                // Region, Shipper, Supplier and Territory use All. Together with Category,
                // Customer, Employee, Invoice and Order, these are the only sets whose changes
                // SubmitChanges can carry.
                this.CreateEntitySet<Region>(EntitySetOperations.All);
                this.CreateEntitySet<Sales_by_Category>(EntitySetOperations.None);
                this.CreateEntitySet<Sales_Totals_by_Amount>(EntitySetOperations.None);
                this.CreateEntitySet<Shipper>(EntitySetOperations.All);
                this.CreateEntitySet<Summary_of_Sales_by_Quarter>(EntitySetOperations.None);
                this.CreateEntitySet<Summary_of_Sales_by_Year>(EntitySetOperations.None);
                this.CreateEntitySet<Supplier>(EntitySetOperations.All);
                this.CreateEntitySet<Territory>(EntitySetOperations.All);
            }
        }
        
        /// <summary>
        /// No documentation is currently available.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface INorthwindDomainServiceContract {
            
            /// <summary>
            /// Dispatches the call to the GetProducts operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProducts", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProductsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProductsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProducts(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetProducts operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetProducts method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Product> EndGetProducts(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetProducts_by_Categories operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProducts_by_Categories", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProducts_by_CategoriesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProducts_by_CategoriesDomainServiceFau" +
                "lt", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProducts_by_Categories(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetProducts_by_Categories operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetProducts_by_Categories method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Products_by_Category> EndGetProducts_by_Categories(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCustomers operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCustomers", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCustomersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCustomersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCustomers operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCustomers method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Customer> EndGetCustomers(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCustomersWithOrders operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCustomersWithOrders", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCustomersWithOrdersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCustomersWithOrdersDomainServiceFaul" +
                "t", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCustomersWithOrders(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCustomersWithOrders operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCustomersWithOrders method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Customer> EndGetCustomersWithOrders(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCustomerDemographics operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCustomerDemographics", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCustomerDemographicsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCustomerDemographicsDomainSer" +
                "viceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCustomerDemographics(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCustomerDemographics operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCustomerDemographics method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<CustomerDemographic> EndGetCustomerDemographics(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetEmployees operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetEmployees", ReplyAction="http://tempuri.org/NorthwindDomainService/GetEmployeesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetEmployeesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetEmployees(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetEmployees operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetEmployees method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Employee> EndGetEmployees(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetOrders operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrders", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrdersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrdersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetOrders operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetOrders method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Order> EndGetOrders(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetOrder_Details operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrder_Details", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrder_DetailsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrder_DetailsDomainServiceFault" +
                "", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrder_Details(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetOrder_Details operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetOrder_Details method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Order_Detail> EndGetOrder_Details(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetShippers operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetShippers", ReplyAction="http://tempuri.org/NorthwindDomainService/GetShippersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetShippersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetShippers(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetShippers operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetShippers method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Shipper> EndGetShippers(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetAlphabetical_list_of_products operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetAlphabetical_list_of_products", ReplyAction="http://tempuri.org/NorthwindDomainService/GetAlphabetical_list_of_productsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetAlphabetical_list_of_productsDomainS" +
                "erviceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetAlphabetical_list_of_products(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetAlphabetical_list_of_products operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetAlphabetical_list_of_products method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Alphabetical_list_of_product> EndGetAlphabetical_list_of_products(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCategories operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCategories", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCategoriesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCategoriesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCategories(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCategories operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCategories method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Category> EndGetCategories(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCategory_Sales_for_1997 operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCategory_Sales_for_1997", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCategory_Sales_for_1997Response")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCategory_Sales_for_1997DomainSe" +
                "rviceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCategory_Sales_for_1997(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCategory_Sales_for_1997 operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCategory_Sales_for_1997 method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Category_Sales_for_1997> EndGetCategory_Sales_for_1997(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCurrent_Product_Lists operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCurrent_Product_Lists", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCurrent_Product_ListsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCurrent_Product_ListsDomainSer" +
                "viceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCurrent_Product_Lists(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCurrent_Product_Lists operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCurrent_Product_Lists method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Current_Product_List> EndGetCurrent_Product_Lists(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetCustomer_and_Suppliers_by_Cities operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCustomer_and_Suppliers_by_Cities", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCustomer_and_Suppliers_by_CitiesRespon" +
                "se")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCustomer_and_Suppliers_by_CitiesDoma" +
                "inServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCustomer_and_Suppliers_by_Cities(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetCustomer_and_Suppliers_by_Cities operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetCustomer_and_Suppliers_by_Cities method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Customer_and_Suppliers_by_City> EndGetCustomer_and_Suppliers_by_Cities(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetDailySales1 operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetDailySales1", ReplyAction="http://tempuri.org/NorthwindDomainService/GetDailySales1Response")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetDailySales1DomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetDailySales1(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetDailySales1 operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetDailySales1 method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<DailySales> EndGetDailySales1(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetInvoices operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetInvoices", ReplyAction="http://tempuri.org/NorthwindDomainService/GetInvoicesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetInvoicesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetInvoices(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetInvoices operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetInvoices method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Invoice> EndGetInvoices(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetOrder_Details_Extendeds operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrder_Details_Extendeds", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrder_Details_ExtendedsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrder_Details_ExtendedsDomainS" +
                "erviceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrder_Details_Extendeds(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetOrder_Details_Extendeds operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetOrder_Details_Extendeds method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Order_Details_Extended> EndGetOrder_Details_Extendeds(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetOrder_Subtotals operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrder_Subtotals", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrder_SubtotalsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrder_SubtotalsDomainServiceFaul" +
                "t", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrder_Subtotals(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetOrder_Subtotals operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetOrder_Subtotals method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Order_Subtotal> EndGetOrder_Subtotals(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetOrders_Qries operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrders_Qries", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrders_QriesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrders_QriesDomainServiceFaul" +
                "t", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrders_Qries(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetOrders_Qries operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetOrders_Qries method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Orders_Qry> EndGetOrders_Qries(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetProduct_Sales_for_1997 operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProduct_Sales_for_1997", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProduct_Sales_for_1997Response")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProduct_Sales_for_1997DomainS" +
                "erviceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProduct_Sales_for_1997(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetProduct_Sales_for_1997 operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetProduct_Sales_for_1997 method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Product_Sales_for_1997> EndGetProduct_Sales_for_1997(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetProducts_Above_Average_Prices operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProducts_Above_Average_Prices", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProducts_Above_Average_PricesRespo" +
                "nse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProducts_Above_Average_PricesDoma" +
                "inServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetProducts_Above_Average_Prices(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetProducts_Above_Average_Prices operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetProducts_Above_Average_Prices method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Products_Above_Average_Price> EndGetProducts_Above_Average_Prices(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetRegions operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetRegions", ReplyAction="http://tempuri.org/NorthwindDomainService/GetRegionsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetRegionsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetRegions(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetRegions operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetRegions method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Region> EndGetRegions(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetSales_by_Categories operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSales_by_Categories", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSales_by_CategoriesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSales_by_CategoriesDomainServiceFa" +
                "ult", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSales_by_Categories(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetSales_by_Categories operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetSales_by_Categories method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Sales_by_Category> EndGetSales_by_Categories(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetSales_Totals_by_Amounts operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSales_Totals_by_Amounts", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSales_Totals_by_AmountsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSales_Totals_by_AmountsDomain" +
                "ServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSales_Totals_by_Amounts(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetSales_Totals_by_Amounts operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetSales_Totals_by_Amounts method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Sales_Totals_by_Amount> EndGetSales_Totals_by_Amounts(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetSummary_of_Sales_by_Quarters operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_Quarters", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_QuartersRespons" +
                "e")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_QuartersDoma" +
                "inServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSummary_of_Sales_by_Quarters(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetSummary_of_Sales_by_Quarters operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetSummary_of_Sales_by_Quarters method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Summary_of_Sales_by_Quarter> EndGetSummary_of_Sales_by_Quarters(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetSummary_of_Sales_by_Years operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_Years", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_YearsResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSummary_of_Sales_by_YearsDoma" +
                "inServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSummary_of_Sales_by_Years(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetSummary_of_Sales_by_Years operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetSummary_of_Sales_by_Years method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Summary_of_Sales_by_Year> EndGetSummary_of_Sales_by_Years(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetSuppliers operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSuppliers", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSuppliersResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSuppliersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSuppliers(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetSuppliers operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetSuppliers method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Supplier> EndGetSuppliers(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the GetTerritories operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetTerritories", ReplyAction="http://tempuri.org/NorthwindDomainService/GetTerritoriesResponse")]
            [System.ServiceModel.Web.WebGetAttribute()]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetTerritoriesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetTerritories(System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the GetTerritories operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginGetTerritories method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.DomainOperationEntry"/> results.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Territory> EndGetTerritories(System.IAsyncResult result);
            
            /// <summary>
            /// Dispatches the call to the SubmitChanges operation of the remote service using the
            /// asynchronous Begin/End pattern.
            /// </summary>
            /// <param name="callback">Callback for dispatching.</param>
            /// <param name="asyncState">Asynchronous state object.</param>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/SubmitChanges", ReplyAction="http://tempuri.org/NorthwindDomainService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> changeSet, System.AsyncCallback callback, 
                        object asyncState);
            
            /// <summary>
            /// Ends an asynchronous call to the SubmitChanges operation of the remote service.
            /// </summary>
            /// <param name="result">An <see cref="System.IAsyncResult"/> instance returned by a call to the BeginSubmitChanges method.</param>
            /// <returns>The deserialized <see cref="System.ServiceModel.DomainServices.Client.ChangeSetEntry"/> results.</returns>
            System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }
}
