/* Stand-in for the platform's native library GalaxyInstance, which can't be had here. It keeps the
 * listeners and the one listener registrar in memory, and gives the host two calls that report how a
 * storage synchronization ended to every listener registered for it. */
#include <stdlib.h>

typedef void (*SuccessCallback)(void *listener);
typedef void (*FailureCallback)(void *listener, int failureReason);
typedef void (*ErrorCallback)(const char *message);

typedef struct Listener {
  SuccessCallback onSuccess;
  FailureCallback onFailure;
} Listener;

typedef struct Record {
  unsigned int listenerType;
  Listener *listener;
  struct Record *next;
} Record;

enum { STORAGE_SYNCHRONIZATION = 1 };

static ErrorCallback reportError;
static Record *records;
static int registrar;

void SWIGRegisterErrorCallback_GalaxyInstance(ErrorCallback callback) {
  reportError = callback;
}

static void *newListener(void) {
  Listener *listener = calloc(1, sizeof(Listener));
  if (!listener) reportError("out of memory: listener not created");
  return listener;
}

void *new_GalaxyTypeAwareListenerStorageSynchronization(void) { return newListener(); }
void *new_IStorageSynchronizationListener(void) { return newListener(); }

void delete_IGalaxyListener(Listener *listener) { free(listener); }
void delete_GalaxyTypeAwareListenerStorageSynchronization(Listener *listener) { free(listener); }
void delete_IStorageSynchronizationListener(Listener *listener) { free(listener); }
void delete_GlobalStorageSynchronizationListener(Listener *listener) { free(listener); }

void *GalaxyTypeAwareListenerStorageSynchronization_SWIGUpcast(void *listener) { return listener; }
void *IStorageSynchronizationListener_SWIGUpcast(void *listener) { return listener; }
void *GlobalStorageSynchronizationListener_SWIGUpcast(void *listener) { return listener; }

unsigned int GalaxyTypeAwareListenerStorageSynchronization_GetListenerType(void) {
  return STORAGE_SYNCHRONIZATION;
}

void IStorageSynchronizationListener_director_connect(Listener *listener, SuccessCallback onSuccess, FailureCallback onFailure) {
  listener->onSuccess = onSuccess;
  listener->onFailure = onFailure;
}

void *ListenerRegistrar(void) { return &registrar; }

void IListenerRegistrar_Register(void *self, unsigned int listenerType, Listener *listener) {
  if (!listener) {
    reportError("cannot register a null listener");
    return;
  }
  Record *record = malloc(sizeof(Record));
  if (!record) {
    reportError("out of memory: listener not registered");
    return;
  }
  record->listenerType = listenerType;
  record->listener = listener;
  record->next = records;
  records = record;
}

void IListenerRegistrar_Unregister(void *self, unsigned int listenerType, Listener *listener) {
  Record **link = &records;
  while (*link) {
    Record *record = *link;
    if (record->listenerType == listenerType && record->listener == listener) {
      *link = record->next;
      free(record);
    } else {
      link = &record->next;
    }
  }
}

/* The host's part: what the platform does when a storage synchronization has ended. */
void SignalStorageSynchronizationSuccess(void) {
  for (Record *record = records, *next; record; record = next) {
    next = record->next;
    if (record->listenerType == STORAGE_SYNCHRONIZATION && record->listener->onSuccess) record->listener->onSuccess(record->listener);
  }
}

void SignalStorageSynchronizationFailure(int failureReason) {
  for (Record *record = records, *next; record; record = next) {
    next = record->next;
    if (record->listenerType == STORAGE_SYNCHRONIZATION && record->listener->onFailure) record->listener->onFailure(record->listener, failureReason);
  }
}
