using Prisarix.Data;

// Every part's catalogue tables (the [DataType] classes of the ObjectLib databases and the add-ins) are built into the
// one library, so the library is the data assembly that the data model reflects: the database editors and the add-ins'
// database proxies make their data sources from it (DataModel.CreateDataSource).
[assembly: DataAssembly]
