-- The Cargo database of Component.Cargo, written for PostgreSQL, on which
-- stubs/SqlServerStandIn runs Cargo's SELECT as it is.
CREATE TABLE customers (
    customerid serial PRIMARY KEY,
    firstname varchar(50), lastname varchar(50), companyname varchar(100),
    email varchar(100), address varchar(200)
);
