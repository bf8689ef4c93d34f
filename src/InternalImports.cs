global using System;
global using System.Text;
global using System.Linq;
global using System.Collections.Generic;
global using System.Runtime.CompilerServices;
global using Microsoft.EntityFrameworkCore;
global using Microsoft.EntityFrameworkCore.Metadata.Builders;
global using Microsoft.Extensions.DependencyInjection;
