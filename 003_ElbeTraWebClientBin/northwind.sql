-- The Northwind tables and views that ElbeTra's domain service reads and writes, with seed rows
-- written for this project. Quoted names keep the column names the entities use.

CREATE TABLE "Customers" (
    "CustomerID" varchar(5) PRIMARY KEY,
    "CompanyName" varchar(40) NOT NULL,
    "ContactName" varchar(30),
    "ContactTitle" varchar(30),
    "Address" varchar(60),
    "City" varchar(15),
    "Region" varchar(15),
    "PostalCode" varchar(10),
    "Country" varchar(15),
    "Phone" varchar(24),
    "Fax" varchar(24)
);

CREATE TABLE "Employees" (
    "EmployeeID" serial PRIMARY KEY,
    "LastName" varchar(20) NOT NULL,
    "FirstName" varchar(10) NOT NULL
);

CREATE TABLE "Shippers" (
    "ShipperID" serial PRIMARY KEY,
    "CompanyName" varchar(40) NOT NULL,
    "Phone" varchar(24)
);

CREATE TABLE "Categories" (
    "CategoryID" serial PRIMARY KEY,
    "CategoryName" varchar(15) NOT NULL,
    "Description" text
);

CREATE TABLE "Products" (
    "ProductID" serial PRIMARY KEY,
    "ProductName" varchar(40) NOT NULL,
    "CategoryID" int REFERENCES "Categories",
    "UnitPrice" numeric(10,2) DEFAULT 0,
    "Discontinued" boolean NOT NULL DEFAULT false
);

CREATE TABLE "Orders" (
    "OrderID" serial PRIMARY KEY,
    "CustomerID" varchar(5) REFERENCES "Customers",
    "EmployeeID" int REFERENCES "Employees",
    "OrderDate" timestamp,
    "RequiredDate" timestamp,
    "ShippedDate" timestamp,
    "ShipVia" int REFERENCES "Shippers",
    "Freight" numeric(10,2) DEFAULT 0,
    "ShipName" varchar(40),
    "ShipAddress" varchar(60),
    "ShipCity" varchar(15),
    "ShipRegion" varchar(15),
    "ShipPostalCode" varchar(10),
    "ShipCountry" varchar(15)
);

CREATE TABLE "Order Details" (
    "OrderID" int NOT NULL REFERENCES "Orders",
    "ProductID" int NOT NULL REFERENCES "Products",
    "UnitPrice" numeric(10,2) NOT NULL,
    "Quantity" smallint NOT NULL,
    "Discount" real NOT NULL DEFAULT 0,
    PRIMARY KEY ("OrderID", "ProductID")
);

CREATE VIEW "Invoices" AS
SELECT o."ShipName", o."ShipAddress", o."ShipCity", o."ShipRegion", o."ShipPostalCode", o."ShipCountry",
       o."CustomerID", c."CompanyName" AS "CustomerName", c."Address", c."City", c."Region", c."PostalCode", c."Country",
       e."FirstName" || ' ' || e."LastName" AS "Salesperson",
       o."OrderID", o."OrderDate", o."RequiredDate", o."ShippedDate", s."CompanyName" AS "ShipperName",
       d."ProductID", p."ProductName", d."UnitPrice", d."Quantity", d."Discount",
       round(d."UnitPrice" * d."Quantity" * (1 - d."Discount"::numeric), 2) AS "ExtendedPrice",
       o."Freight"
FROM "Orders" o
JOIN "Customers" c ON c."CustomerID" = o."CustomerID"
JOIN "Employees" e ON e."EmployeeID" = o."EmployeeID"
JOIN "Shippers" s ON s."ShipperID" = o."ShipVia"
JOIN "Order Details" d ON d."OrderID" = o."OrderID"
JOIN "Products" p ON p."ProductID" = d."ProductID";

CREATE VIEW "Category Sales for 1997" AS
SELECT c."CategoryName", sum(round(d."UnitPrice" * d."Quantity" * (1 - d."Discount"::numeric), 2)) AS "CategorySales"
FROM "Categories" c
JOIN "Products" p ON p."CategoryID" = c."CategoryID"
JOIN "Order Details" d ON d."ProductID" = p."ProductID"
JOIN "Orders" o ON o."OrderID" = d."OrderID"
WHERE o."ShippedDate" >= '1997-01-01' AND o."ShippedDate" < '1998-01-01'
GROUP BY c."CategoryName";

-- The order total per order date.
CREATE VIEW "DailySales" AS
SELECT o."OrderDate", sum(d."UnitPrice" * d."Quantity" * (1 - d."Discount"::numeric))::double precision AS "TotalSales"
FROM "Orders" o
JOIN "Order Details" d ON d."OrderID" = o."OrderID"
GROUP BY o."OrderDate";

INSERT INTO "Customers" VALUES
('ALFKI', 'Alder Kitchen Supplies', 'Marta Olsen', 'Sales Representative', 'Birkenweg 12', 'Berlin', NULL, '12209', 'Germany', '030-0074321', NULL),
('BERGS', 'Bergen Harbour Foods', 'Lars Dahl', 'Order Administrator', 'Bryggen 4', 'Bergen', NULL, '5003', 'Norway', '55 12 34 56', NULL),
('CHOPS', 'Chop House Deli', 'Ana Ruiz', 'Owner', 'Calle Mayor 8', 'Madrid', NULL, '28013', 'Spain', '(91) 555 22 82', '(91) 555 91 99'),
('DUMON', 'Dumont Epicerie', 'Claire Morel', 'Owner', '5 rue des Lilas', 'Lyon', NULL, '69004', 'France', '78.32.54.86', NULL),
('EASTC', 'Eastgate Corner Shop', 'Ian Hale', 'Marketing Manager', '35 King Street', 'London', NULL, 'WX3 6FW', 'UK', '(171) 555-0297', NULL);

INSERT INTO "Employees" ("LastName", "FirstName") VALUES ('Vance', 'Nora'), ('Keller', 'Paul');
INSERT INTO "Shippers" ("CompanyName", "Phone") VALUES ('Swift Parcel', '(503) 555-9831'), ('Northern Freight', '(503) 555-3199');
INSERT INTO "Categories" ("CategoryName", "Description") VALUES ('Beverages', 'Soft drinks, coffees, teas'), ('Condiments', 'Sauces and spreads'), ('Seafood', 'Fish and shellfish');
INSERT INTO "Products" ("ProductName", "CategoryID", "UnitPrice") VALUES
('Mountain Tea', 1, 18.00), ('Amber Lager', 1, 14.00), ('Pepper Relish', 2, 10.00), ('Smoked Herring', 3, 25.00);

INSERT INTO "Orders" ("CustomerID", "EmployeeID", "OrderDate", "RequiredDate", "ShippedDate", "ShipVia", "Freight", "ShipName", "ShipCity", "ShipCountry") VALUES
('ALFKI', 1, '1997-03-10', '1997-04-07', '1997-03-14', 1, 12.50, 'Alder Kitchen Supplies', 'Berlin', 'Germany'),
('BERGS', 2, '1997-03-10', '1997-04-07', '1997-03-17', 2, 8.20, 'Bergen Harbour Foods', 'Bergen', 'Norway'),
('DUMON', 1, '1997-06-02', '1997-06-30', '1997-06-05', 1, 20.00, 'Dumont Epicerie', 'Lyon', 'France'),
('ALFKI', 2, '1998-01-20', '1998-02-17', NULL, 2, 5.75, 'Alder Kitchen Supplies', 'Berlin', 'Germany');

INSERT INTO "Order Details" VALUES
(1, 1, 18.00, 10, 0), (1, 3, 10.00, 5, 0),
(2, 2, 14.00, 20, 0.1), (2, 4, 25.00, 4, 0),
(3, 1, 18.00, 2, 0), (3, 4, 25.00, 10, 0.05),
(4, 3, 10.00, 7, 0);
