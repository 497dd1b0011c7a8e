// Stand-in for the toolkit's System.Windows.Controls.DomainDataSource: a control without visuals
// that loads its DomainContext's query (QueryName, the context's query method) when it is
// first loaded (AutoLoad) or asked to, shows the query's entity set as Data, raises LoadedData, and
// submits the context's changes. A load error that LoadedData leaves unhandled is thrown.
using System;
using System.Collections;
using System.Reflection;
using System.ServiceModel.DomainServices.Client;

namespace System.Windows.Controls
{
    public class DomainDataSource : Control
    {
        private static readonly DependencyPropertyKey DataKey =
            DependencyProperty.RegisterReadOnly(nameof(Data), typeof(IEnumerable), typeof(DomainDataSource), new PropertyMetadata(null));

        public static readonly DependencyProperty DataProperty = DataKey.DependencyProperty;

        private bool autoLoaded;

        public DomainDataSource()
        {
            Visibility = Visibility.Collapsed;
            Loaded += (s, e) =>
            {
                if (AutoLoad && !autoLoaded)
                {
                    autoLoaded = true;
                    Load();
                }
            };
        }

        public event EventHandler<LoadedDataEventArgs> LoadedData;

        public DomainContext DomainContext { get; set; }

        public string QueryName { get; set; }

        public bool AutoLoad { get; set; }

        public IEnumerable Data => (IEnumerable)GetValue(DataProperty);

        public void Load()
        {
            if (DomainContext == null || string.IsNullOrEmpty(QueryName))
                throw new InvalidOperationException("DomainDataSource needs a DomainContext and a QueryName to load.");
            MethodInfo method = DomainContext.GetType().GetMethod(QueryName, Type.EmptyTypes)
                ?? throw new InvalidOperationException($"The DomainContext has no query method '{QueryName}'.");
            var query = (EntityQuery)method.Invoke(DomainContext, null);
            SetValue(DataKey, DomainContext.EntityContainer.GetEntitySet(query.EntityType));
            DomainContext.Load(query, op => LoadedData?.Invoke(this, new LoadedDataEventArgs(op)), null);
        }

        public void SubmitChanges()
        {
            DomainContext.SubmitChanges();
        }
    }
}
