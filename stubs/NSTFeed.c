/* Stand-in for the charting host's NSTFeed.dll, which can't be had here: only the five functions
   TradePumpNet calls. It keeps each series set up, keyed by ticker and bar interval, with its
   column labels and the row being written, and prints what the host would chart. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    char *ticker;
    float interval;
    int columns;
    char **labels;
    double *row;
} Series;

static Series *series;
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static Series *find(const char *ticker, float interval)
{
    for (int i = 0; i < count; i++)
        if (series[i].interval == interval && strcmp(series[i].ticker, ticker) == 0)
            return &series[i];
    return NULL;
}

/* The series, or NULL when it is not held or col is out of range; called with the lock held. */
static Series *column(const char *ticker, float interval, int col)
{
    Series *s = find(ticker, interval);
    return s != NULL && col >= 1 && col <= s->columns ? s : NULL;
}

int NSTSETUPDATA(const char *ticker, const char *description, float barInterval, int numColumns,
                 const char *category, double firstDateAvailable)
{
    if (ticker == NULL || ticker[0] == '\0')
        return 0;
    pthread_mutex_lock(&lock);
    Series *s = find(ticker, barInterval);
    if (s == NULL)
    {
        series = realloc(series, (count + 1) * sizeof(Series));
        s = &series[count++];
        s->ticker = strdup(ticker);
        s->interval = barInterval;
    }
    else
    {
        for (int c = 0; c < s->columns; c++)
            free(s->labels[c]);
        free(s->labels);
        free(s->row);
    }
    s->columns = numColumns;
    s->labels = calloc(numColumns, sizeof(char *));
    s->row = calloc(numColumns, sizeof(double));
    printf("series %s %g columns %d\n", ticker, barInterval, numColumns);
    fflush(stdout);
    pthread_mutex_unlock(&lock);
    return 1;
}

int NSTSETLABEL(const char *ticker, float barInterval, int col, const char *label)
{
    pthread_mutex_lock(&lock);
    Series *s = column(ticker, barInterval, col);
    if (s != NULL)
    {
        free(s->labels[col - 1]);
        s->labels[col - 1] = strdup(label);
    }
    pthread_mutex_unlock(&lock);
    return s != NULL;
}

int NSTSETVALUE(const char *ticker, float barInterval, int col, double val)
{
    pthread_mutex_lock(&lock);
    Series *s = column(ticker, barInterval, col);
    if (s != NULL)
        s->row[col - 1] = val;
    pthread_mutex_unlock(&lock);
    return s != NULL;
}

int NSTCOMMITROW(const char *ticker, float barInterval)
{
    pthread_mutex_lock(&lock);
    Series *s = find(ticker, barInterval);
    if (s != NULL)
    {
        printf("row %s %g", ticker, barInterval);
        for (int c = 0; c < s->columns; c++)
            printf(" %s=%.15g", s->labels[c] != NULL ? s->labels[c] : "", s->row[c]);
        printf("\n");
        fflush(stdout);
    }
    pthread_mutex_unlock(&lock);
    return s != NULL;
}

void UpdatePercent(int percent)
{
    printf("percent %d\n", percent);
    fflush(stdout);
}
