-- The shop's database: the part orders of the parts-ordering window and the work orders' parts.
CREATE TABLE IF NOT EXISTS PartOrders (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    WOInfo VARCHAR(50) NOT NULL,
    PartNumber VARCHAR(50) NOT NULL,
    Description VARCHAR(255) NOT NULL DEFAULT '',
    Cost DECIMAL(12,2) NOT NULL DEFAULT 0,
    Qty DECIMAL(12,2) NOT NULL DEFAULT 1,
    -- P pending, O ordered, R received
    Status CHAR(1) NOT NULL DEFAULT 'P',
    PONumber VARCHAR(50) NULL,
    OrderRef VARCHAR(50) NULL,
    OrderDate DATETIME NULL,
    ReceivedQty DECIMAL(12,2) NOT NULL DEFAULT 0,
    ReceivedDate DATETIME NULL
);

CREATE TABLE IF NOT EXISTS WorkOrderParts (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    WONumber VARCHAR(50) NOT NULL,
    PartNumber VARCHAR(50) NOT NULL,
    Description VARCHAR(255) NOT NULL DEFAULT '',
    Qty DECIMAL(12,2) NOT NULL DEFAULT 1,
    PONumber VARCHAR(50) NULL,
    OrderedDate DATETIME NULL
);
