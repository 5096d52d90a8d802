-- Customers and their orders.
CREATE TABLE dbo.customer
(
    customer_id INTEGER NOT NULL,
    name VARCHAR(40) NOT NULL,
    grade CHAR,
    created DATE,
    PRIMARY KEY (customer_id)
);

/* One row per order. */
CREATE TABLE ORDERS
(
    ORDER_ID INTEGER PRIMARY KEY,
    CUSTOMER_ID INTEGER REFERENCES customer (customer_id),
    AMOUNT DECIMAL(10,2) DEFAULT 0,
    QUANTITY SMALLINT NOT NULL,
    NOTE VARCHAR(200) DEFAULT 'none',
    ORDERED TIMESTAMP
);
